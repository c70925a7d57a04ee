/*
 * The response type for the event story call; it declares no fields.
 */
using System;

namespace Product.DM.Private
{
    [Serializable]
    public class ReadEventStoryResponse : ApiResponseData
    {
        public ReadEventStoryResponse()
        {
            n = true;
        }
    }
}
