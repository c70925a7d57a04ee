/*
 * Serializable quest progress record: quest master id, clear progress, and the drop item ids
 * already gained, split into normal and additional drops. It is sent in QuestReadRequest and
 * returned in QuestReadResponse. There, the presence flag set here decides whether an entry
 * survives the null-clearing getters.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class Quest : ApiParamBase
    {
        [SerializeField] int quest_m_id;
        [SerializeField] QuestProgress progress;
        [SerializeField] int[] gained_drop_item_m_ids;
        [SerializeField] int[] gained_additional_drop_item_m_ids;

        public Quest(int quest_m_id, QuestProgress progress, int[] gained_drop_item_m_ids, int[] gained_additional_drop_item_m_ids)
        {
            // Entries built here pass the presence check in QuestReadRequest.Quests; an entry
            // whose flag is false is replaced with null there.
            n = true;
            this.quest_m_id = quest_m_id;
            this.progress = progress;
            this.gained_drop_item_m_ids = gained_drop_item_m_ids;
            this.gained_additional_drop_item_m_ids = gained_additional_drop_item_m_ids;
        }

        #region Properties

        /// <summary>クエストmid</summary>
        public int QuestMId
        {
            get => quest_m_id;
            set => quest_m_id = value;
        }
        /// <summary>クリア状態</summary>
        public QuestProgress Progress
        {
            get => progress;
            set => progress = value;
        }
        /// <summary>獲得済みドロップ品ID</summary>
        public int[] GainedDropItemMIds
        {
            get => gained_drop_item_m_ids;
            set => gained_drop_item_m_ids = value;
        }
        /// <summary>獲得済み追加ドロップ品ID</summary>
        public int[] GainedAdditionalDropItemMIds
        {
            get => gained_additional_drop_item_m_ids;
            set => gained_additional_drop_item_m_ids = value;
        }
        #endregion
    }
}
