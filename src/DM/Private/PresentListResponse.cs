/*
 * Holds the present_box/present_list reply as an array of PresentItem entries, stored by reference
 * from the constructor.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class PresentListResponse : ApiResponseData
    {
        [SerializeField]
        PresentItem[] presents;
        /// <summary>
        /// Constructor
        /// </summary>
        public PresentListResponse(PresentItem[] presents)
        {
            n = true;
            this.presents = presents;
        }
        /// <summary>
        /// presents
        /// </summary>
        public PresentItem[] Presents
        {
            get {
                // Scrubs in place. For {p1, p2, p3} with p2 null and p3 reporting ThisIsNotNull
                // false, the caller gets {p1, null, null}, and the field keeps that result.
                for (var i = 0; i < presents.Length; i++)
                {
                    if(presents[i] == null || ! presents[i].ThisIsNotNull)
                        presents[i] = null;
                }
                return presents;
            }
            set { this.presents = value;}
        }
    }
}
