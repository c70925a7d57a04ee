/*
 * Response with no fields beyond the common error and server time data.
 */
using System;

namespace Product.DM.Private
{
	[Serializable]
	public class QuestReadEventTutorialResponse : ApiResponseData
	{
		public QuestReadEventTutorialResponse()
		{
			n = true;
		}
	}
}
