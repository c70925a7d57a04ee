/*
 * The response type for the character story call; it declares no fields.
 */
using System;

namespace Product.DM.Private
{
    [Serializable]
    public class ReadCharacterStoryResponse : ApiResponseData
    {
        public ReadCharacterStoryResponse()
        {
            n = true;
        }
    }
}
