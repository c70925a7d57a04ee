/*
 * Combines a quest master with the player's quest records in DataStore to answer whether the quest
 * is open, locked, new or cleared, and which drops are still to be found. The constructor resolves
 * the item the quest consumes, and it enforces that challenge quests consume challenge tickets.
 * Progress, drop lists and open state are worked out from the current data and Clock on each read.
 * Two instances are equal when they share quest and stage ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    public class QuestVO
    {
        private QuestMaster master;

        public QuestVO(QuestMaster master)
        {
            this.master = master;

            // Challenge quests must consume a ChallengeTicket item. Any other item type throws, so
            // a bad master row is caught when the object is built.
            if (master.ConsumeItemMId.HasValue)
            {
                ConsumeItem = ItemDM.GetItem(master.ConsumeItemMId.Value);
                if (master.Category == QuestCategory.Challenge && ConsumeItem.ItemType != ItemType.ChallengeTicket)
                {
                    throw new Exception("Invalid Ticket Type !!");
                }
            }
        }

        public bool IsTutorial
        {
            get { return !AccountDM.IsEndTutorial && master.Id == AppParameter.TutorialQuestMId; }
        }

        public bool IsClear
        {
            get { return Progress == QuestProgress.Clear; }
        }

        /// <summary>
        /// A stored record wins. Without one, the quest is New only when both the level and the
        /// prerequisite quest checks pass, and Lock otherwise.
        /// </summary>
        public QuestProgress Progress
        {
            get
            {
                Dictionary<int, Quest> questDic = DataStore.Instance.QuestData.Quests;
                if (questDic.ContainsKey(master.Id))
                {
                    return questDic[master.Id].Progress;
                }

                return IsPassRequireLv && IsPassRequireQuest ? QuestProgress.New : QuestProgress.Lock;
            }
        }

        /// <summary>
        /// The quest must first be inside its half-open open window. Then, if it has no time-slot
        /// rows, it is open. Otherwise at least one slot must cover today's date and pass
        /// Clock.IsBetweenTime for its daily StartAt and EndAt.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                var now = Clock.Now();
                if (now < master.OpenDateStartAt || master.OpenDateEndAt <= now)
                {
                    return false;
                }

                var where = string.Format("WHERE quest_m_id = {0}", master.Id);
                List<QuestOpenTimeMaster> questOpenTimeMasters = QuestOpenTimeMaster.GetList(@where);

                if (questOpenTimeMasters.Count == 0)
                {
                    return true;
                }

                return questOpenTimeMasters
                    .Where(o => o.StartDateAt <= now && now < o.EndDateAt)
                    .Any(o => Clock.IsBetweenTime(now, o.StartAt, o.EndAt));
            }
        }

        public int QuestMId
        {
            get { return master.Id; }
        }

        public string Name
        {
            get { return master.Name; }
        }

        public QuestCategory Category
        {
            get { return master.Category; }
        }

        /// <summary>
        /// Quests without an event report 0.
        /// </summary>
        public int EventId
        {
            get { return master.EventId.HasValue ? master.EventId.Value : 0; }
        }

        public int StageMId
        {
            get { return master.StageMId; }
        }

        public ItemVO ConsumeItem { get; private set; }

        public int ConsumeResourceAmount
        {
            get { return master.ConsumeResourceAmount; }
        }

        public int Intimacy
        {
            get { return master.Intimacy; }
        }

        public QuestDifficulty Difficulty
        {
            get { return master.Difficulty; }
        }

        public int RecommendRank
        {
            get { return master.RecommendRank; }
        }

        public bool IsUnderRecommendRank
        {
            get { return UserDM.Level < RecommendRank; }
        }

        /// <summary>
        /// Collects the unique drop item ids from the enemy set rewards, split into normal and
        /// additional lists. It flags each drop as not yet gained unless the player's quest record
        /// lists it. Normal drops come first, then additional ones, each in master row order.
        /// </summary>
        public List<QuestRewardItemVO> DropItems
        {
            get
            {
                List<int> normalDropItemIds = new List<int>();
                List<int> additionalDropItemIds = new List<int>();

                var enemySetRewards =
                    EnemySetRewardMaster.GetList(string.Format("WHERE enemy_set_id = {0}", master.EnemySetMId));
                foreach (var enemySetReward in enemySetRewards)
                {
                    if (enemySetReward.IsAdditional)
                    {
                        AddDropItemIdIfNeed(additionalDropItemIds, enemySetReward.DropItemMId);
                    }
                    else
                    {
                        AddDropItemIdIfNeed(normalDropItemIds, enemySetReward.DropItemMId);
                    }
                }

                Dictionary<int, Quest> questDic = DataStore.Instance.QuestData.Quests;
                List<int> gettedDropItemIds = new List<int>();
                List<int> gettedAdditionalDropItemIds = new List<int>();
                // With no record for this quest, the gained lists stay empty, so every drop is
                // flagged as new.
                if (questDic.ContainsKey(master.Id))
                {
                    gettedDropItemIds.AddRange(questDic[master.Id].GainedDropItemMIds);
                    gettedAdditionalDropItemIds.AddRange(questDic[master.Id].GainedAdditionalDropItemMIds);
                }

                List<QuestRewardItemVO> list = new List<QuestRewardItemVO>();

                foreach (var drop in normalDropItemIds)
                {
                    list.Add(new QuestRewardItemVO(ItemMaster.Get(drop), !gettedDropItemIds.Contains(drop), false));
                }

                foreach (var drop in additionalDropItemIds)
                {
                    list.Add(new QuestRewardItemVO(ItemMaster.Get(drop), !gettedAdditionalDropItemIds.Contains(drop),
                        true));
                }

                return list;
            }
        }

        /// <summary>
        /// Null unless the master has both a reward item id and an amount above zero.
        /// </summary>
        public ItemVO FirstClearItem
        {
            get
            {
                if (master.FirstClearRewardItemMId.HasValue && master.FirstClearRewardItemAmount > 0)
                {
                    return new ItemVO(master.FirstClearRewardItemMId.Value, master.FirstClearRewardItemAmount);
                }

                return null;
            }
        }

        public long EndAt
        {
            get { return master.OpenDateEndAt; }
        }

        /// <summary>
        /// Passes when there is no level requirement or the required level is at most the current
        /// level. For example, a requirement of 10 is met at level 10.
        /// </summary>
        private bool IsPassRequireLv
        {
            get
            {
                return !master.RequireLevel.HasValue ||
                       !(master.RequireLevel.Value > DataStore.Instance.UserData.Status.Level);
            }
        }

        /// <summary>
        /// Passes when there is no prerequisite quest, or when the player's record for it exists
        /// and is marked Clear.
        /// </summary>
        private bool IsPassRequireQuest
        {
            get
            {
                Dictionary<int, Quest> questDic = DataStore.Instance.QuestData.Quests;
                return
                    !master.RequireQuestMId.HasValue ||
                    (questDic.ContainsKey(master.RequireQuestMId.Value) &&
                     questDic[master.RequireQuestMId.Value].Progress == QuestProgress.Clear);
            }
        }

        /// <summary>
        /// Skips null ids and ids already in the list, which keeps each drop list free of
        /// duplicates.
        /// </summary>
        private static void AddDropItemIdIfNeed(List<int> list, int? id)
        {
            if (id.HasValue && !list.Contains(id.Value))
            {
                list.Add(id.Value);
            }
        }

        /// <summary>
        /// Equality uses the quest id and stage id only, which matches GetHashCode below.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            QuestVO other = obj as QuestVO;
            if (other == null)
            {
                return false;
            }

            return master.Id == other.master.Id && master.StageMId == other.master.StageMId;
        }

        public override int GetHashCode()
        {
            return master.Id ^ master.StageMId;
        }
    }
}
