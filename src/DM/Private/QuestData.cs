/*
 * Caches quests by QuestMId, inserting or overwriting each one, and records the known event
 * tutorial ids for each EventKind.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クエストデータ
	/// </summary>
	public class QuestData
	{
		public Dictionary<int, Quest> Quests { get; private set; }

		public Dictionary<EventKind, List<int>> EventTutorialInfo { get; private set; }

		public QuestData()
		{
			Quests = new Dictionary<int, Quest>();
			// Only ItemCollect is registered, so Update(EventKind, int) expects that kind.
			EventTutorialInfo = new Dictionary<EventKind, List<int>>
			{
				{ EventKind.ItemCollect, new List<int>() },
			};
		}

		/// <summary>
		/// クエストデータを更新
		/// </summary>
		public void Update(Quest[] quests)
		{
			foreach (Quest quest in quests)
			{
				if (Quests.ContainsKey(quest.QuestMId))
				{
					Quests[quest.QuestMId] = quest;
				}
				else
				{
					// Because keys come from QuestMId, a later quest with the same id replaces the
					// earlier one.
					Quests.Add(quest.QuestMId, quest);
				}
			}
		}

		public void Update(QuestEventTutorialInfo[] tutorialInfo)
		{
			foreach (var info in tutorialInfo)
			{
				// Each info goes through the single-event Update, so duplicate event ids are
				// skipped.
				Update(info.EventKind, info.EventId);
			}
		}

		public void Update(EventKind eventKind, int eventId)
		{
			// クライアント側で知っているものはカウントしない
			if (!EventTutorialInfo[eventKind].Contains(eventId))
			{
				EventTutorialInfo[eventKind].Add(eventId);
			}
		}
	}
}
