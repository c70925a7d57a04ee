/*
 * Request payload for quest/read that sends progress for several quests and requires the access
 * token.
 */
using System;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class QuestReadRequest : ApiRequestData
	{
		[SerializeField] private Quest[] quests;

		public QuestReadRequest(Quest[] quests)
		{
			n = true;
			this.quests = quests;
		}

		#region RequestParam

		public override string Path => "quest/read";
		public override bool IsRequireAuth => true;

		/// <summary>クエストごとの現在の進捗情報</summary>
		public Quest[] Quests
		{
			get
			{
				// Clears absent entries to null in the stored array; quests itself must be set.
				for (var i = 0; i < quests.Length; i++)
				{
					if (quests[i] == null || !quests[i].ThisIsNotNull)
						quests[i] = null;
				}

				return quests;
			}
			set => quests = value;
		}

		#endregion
	}
}
