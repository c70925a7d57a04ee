/*
 * Response for quest/read returning the updated quests, with absent entries turned into null when
 * read.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class QuestReadResponse : ApiResponseData
	{
		[SerializeField] Quest[] updated_quests;

		public QuestReadResponse(Quest[] updated_quests)
		{
			n = true;
			this.updated_quests = updated_quests;
		}

		#region Response

	    /// <summary>更新されたクエスト情報</summary>
	    public Quest[] UpdatedQuests
	    {
	        get
	        {
	            // The loop writes back into updated_quests, so every later read and any
	            // reserialization see null in place of absent quests.
	            for (var i = 0; i < updated_quests.Length; i++)
	            {
	                if(updated_quests[i] == null || !updated_quests[i].ThisIsNotNull)
	                    updated_quests[i] = null;
	            }

	            return updated_quests;
	        }
	        set => updated_quests = value;
	    }

	    #endregion
	}
}
