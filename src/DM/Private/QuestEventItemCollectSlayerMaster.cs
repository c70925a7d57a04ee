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
    public class QuestEventItemCollectSlayerMaster
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QuestEventItemCollectSlayerMaster(
            int eventId,
            CharacterType characterType,
            int cardMId,
            int orderIndex,
            int rate)
        {
            EventId = eventId;
            CharacterType = characterType;
            CardMId = cardMId;
            OrderIndex = orderIndex;
            Rate = rate;
        }

        public static QuestEventItemCollectSlayerMaster Get(int eventId, CharacterType characterType, int cardMId)
        {
            string sql = "SELECT * FROM m_quest_event_item_collect_slayer WHERE event_id = {0} AND character_type = {1} AND card_m_id = {2}";
            sql = string.Format(sql, eventId, (int)characterType, cardMId);
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);
            if (queryAll.Count == 0) return null;

            Dictionary<string, object> r = queryAll[0];
            var master = new QuestEventItemCollectSlayerMaster(
                (int)(long)r["event_id"],
                (CharacterType)(int)(long)r["character_type"],
                (int)(long)r["card_m_id"],
                (int)(long)r["order_index"],
                (int)(long)r["rate"]);
            return master;
        }

        public static List<QuestEventItemCollectSlayerMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_quest_event_item_collect_slayer";
            }
            else
            {
                sql = string.Format("SELECT * FROM m_quest_event_item_collect_slayer {0}", condition);
            }
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);

            var l = new List<QuestEventItemCollectSlayerMaster>();
            var c = queryAll.Count;
            for (int i = 0; i < c; i++)
            {
                Dictionary<string, object> r = queryAll[i];
                l.Add(new QuestEventItemCollectSlayerMaster(
                    (int)(long)r["event_id"],
                    (CharacterType)(int)(long)r["character_type"],
                    (int)(long)r["card_m_id"],
                    (int)(long)r["order_index"],
                    (int)(long)r["rate"]));
            }
            return l;
        }

        /// <summary>イベントID</summary>
        public int EventId { get; private set; }
        /// <summary>キャラクタータイプ</summary>
        public CharacterType CharacterType { get; private set; }
        /// <summary>カードマスタのID</summary>
        public int CardMId { get; private set; }
        /// <summary>表示順</summary>
        public int OrderIndex { get; private set; }
        /// <summary>必要数のレート</summary>
        public int Rate { get; private set; }
    }
}
