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
    public class QuestEventItemCollectRewardLoopMaster
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QuestEventItemCollectRewardLoopMaster(
            int eventId,
            int index,
            string name,
            int itemMId,
            int itemAmount)
        {
            EventId = eventId;
            Index = index;
            this.name = name;
            ItemMId = itemMId;
            ItemAmount = itemAmount;
        }

        public static QuestEventItemCollectRewardLoopMaster Get(int eventId, int index)
        {
            string sql = "SELECT * FROM m_quest_event_item_collect_reward_loop WHERE event_id = {0} AND \"index\" = {1}";
            sql = string.Format(sql, eventId, index);
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);
            if (queryAll.Count == 0) return null;

            Dictionary<string, object> r = queryAll[0];
            var master = new QuestEventItemCollectRewardLoopMaster(
                (int)(long)r["event_id"],
                (int)(long)r["index"],
                (string)r["name"],
                (int)(long)r["item_m_id"],
                (int)(long)r["item_amount"]);
            return master;
        }

        public static List<QuestEventItemCollectRewardLoopMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_quest_event_item_collect_reward_loop";
            }
            else
            {
                sql = string.Format("SELECT * FROM m_quest_event_item_collect_reward_loop {0}", condition);
            }
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);

            var l = new List<QuestEventItemCollectRewardLoopMaster>();
            var c = queryAll.Count;
            for (int i = 0; i < c; i++)
            {
                Dictionary<string, object> r = queryAll[i];
                l.Add(new QuestEventItemCollectRewardLoopMaster(
                    (int)(long)r["event_id"],
                    (int)(long)r["index"],
                    (string)r["name"],
                    (int)(long)r["item_m_id"],
                    (int)(long)r["item_amount"]));
            }
            return l;
        }

        /// <summary>イベントID</summary>
        public int EventId { get; private set; }
        /// <summary>回転インデックス</summary>
        public int Index { get; private set; }
        /// <summary>ローカライズ前の名前</summary>
        public string name { get; private set; }
        /// <summary>ローカライズ済の名前</summary>
        public string Name { get { return Localizer.Localize(name); } }
        /// <summary>アイテムマスタのID</summary>
        public int ItemMId { get; private set; }
        /// <summary>アイテム数</summary>
        public int ItemAmount { get; private set; }
    }
}
