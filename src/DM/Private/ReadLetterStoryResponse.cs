/*
 * The response type for the letter story call; it declares no fields.
 */
using System;

namespace Product.DM.Private
{
    [Serializable]
    public class ReadLetterStoryResponse : ApiResponseData
    {
        public ReadLetterStoryResponse()
        {
            n = true;
        }
    }
}
