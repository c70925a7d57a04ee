/*
 * The response type for the main story call; it declares no fields.
 */
using System;

namespace Product.DM.Private
{
    [Serializable]
    public class ReadMainStoryResponse : ApiResponseData
    {
        public ReadMainStoryResponse()
        {
            n = true;
        }
    }
}
