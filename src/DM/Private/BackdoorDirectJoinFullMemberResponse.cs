/*
 * Response to the direct guild join call with no payload; its constructor only raises the present
 * flag.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class BackdoorDirectJoinFullMemberResponse : ApiResponseData 
    {
        public BackdoorDirectJoinFullMemberResponse()
        {
            ThisIsNotNull = true;
        
        }
    
     }
}
