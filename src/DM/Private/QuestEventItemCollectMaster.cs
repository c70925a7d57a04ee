using System.Collections.Generic;
#if (UNITY_STANDALONE || UNITY_EDITOR || UNITY_IOS || UNITY_ANDROID)
using UnityEngine;
#endif
#if (UNITY_WEBPLAYER || UNITY_WEBGL || UNITY_WINRT)
using StreamWriter = System.IO.StreamWriter;
using File = System.IO.File;
#endif

namespace Product.DM.Private
{
    public class QuestEventItemCollectMaster
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QuestEventItemCollectMaster(
            int eventId,
            string name,
            string eventAssetPath,
            int itemMId,
            int loopRewardRequireItemAmount,
            long startAt,
            long endAt)
        {
            EventId = eventId;
            this.name = name;
            EventAssetPath = eventAssetPath;
            ItemMId = itemMId;
            LoopRewardRequireItemAmount = loopRewardRequireItemAmount;
            StartAt = startAt;
            EndAt = endAt;
        }

        public static QuestEventItemCollectMaster Get(int eventId)
        {
            string sql = "SELECT * FROM m_quest_event_item_collect WHERE event_id = {0}";
            sql = string.Format(sql, eventId);
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);
            if (queryAll.Count == 0) return null;

            Dictionary<string, object> r = queryAll[0];
            var master = new QuestEventItemCollectMaster(
                (int)(long)r["event_id"],
                (string)r["name"],
                (string)r["event_asset_path"],
                (int)(long)r["item_m_id"],
                (int)(long)r["loop_reward_require_item_amount"],
                (long)r["start_at"],
                (long)r["end_at"]);
            return master;
        }

        public static List<QuestEventItemCollectMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_quest_event_item_collect";
            }
            else
            {
                sql = string.Format("SELECT * FROM m_quest_event_item_collect {0}", condition);
            }
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);

            var l = new List<QuestEventItemCollectMaster>();
            var c = queryAll.Count;
            for (int i = 0; i < c; i++)
            {
                Dictionary<string, object> r = queryAll[i];
                l.Add(new QuestEventItemCollectMaster(
                    (int)(long)r["event_id"],
                    (string)r["name"],
                    (string)r["event_asset_path"],
                    (int)(long)r["item_m_id"],
                    (int)(long)r["loop_reward_require_item_amount"],
                    (long)r["start_at"],
                    (long)r["end_at"]));
            }
            return l;
        }

        /// <summary>イベントID</summary>
        public int EventId { get; private set; }
        /// <summary>ローカライズ前の名称</summary>
        public string name { get; private set; }
        /// <summary>ローカライズ済の名称</summary>
        public string Name { get { return Localizer.Localize(name); } }
        /// <summary>イベントアセットパス</summary>
        public string EventAssetPath { get; private set; }
        /// <summary>イベントで使用するアイテムのマスタID</summary>
        public int ItemMId { get; private set; }
        /// <summary>ループ報酬の必要アイテム数</summary>
        public int LoopRewardRequireItemAmount { get; private set; }
        /// <summary>開始日時</summary>
        public long StartAt { get; private set; }
        /// <summary>終了日時</summary>
        public long EndAt { get; private set; }
    }
}
