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
    public class QuestBonusMaster
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QuestBonusMaster(
            int questMId,
            int index,
            string startAt,
            string endAt,
            long startDateAt,
            long endDateAt)
        {
            QuestMId = questMId;
            Index = index;
            StartAt = startAt;
            EndAt = endAt;
            StartDateAt = startDateAt;
            EndDateAt = endDateAt;
        }

        public static QuestBonusMaster Get(int questMId, int index)
        {
            string sql = "SELECT * FROM m_quest_bonus WHERE quest_m_id = {0} AND \"index\" = {1}";
            sql = string.Format(sql, questMId, index);
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);
            if (queryAll.Count == 0) return null;

            Dictionary<string, object> r = queryAll[0];
            var master = new QuestBonusMaster(
                (int)(long)r["quest_m_id"],
                (int)(long)r["index"],
                (string)r["start_at"],
                (string)r["end_at"],
                (long)r["start_date_at"],
                (long)r["end_date_at"]);
            return master;
        }

        public static List<QuestBonusMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_quest_bonus";
            }
            else
            {
                sql = string.Format("SELECT * FROM m_quest_bonus {0}", condition);
            }
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);

            var l = new List<QuestBonusMaster>();
            var c = queryAll.Count;
            for (int i = 0; i < c; i++)
            {
                Dictionary<string, object> r = queryAll[i];
                l.Add(new QuestBonusMaster(
                    (int)(long)r["quest_m_id"],
                    (int)(long)r["index"],
                    (string)r["start_at"],
                    (string)r["end_at"],
                    (long)r["start_date_at"],
                    (long)r["end_date_at"]));
            }
            return l;
        }

        /// <summary>クエストマスタのID</summary>
        public int QuestMId { get; private set; }
        /// <summary>インデックス</summary>
        public int Index { get; private set; }
        /// <summary>開始時間</summary>
        public string StartAt { get; private set; }
        /// <summary>終了時間</summary>
        public string EndAt { get; private set; }
        /// <summary>開始日付</summary>
        public long StartDateAt { get; private set; }
        /// <summary>終了日付</summary>
        public long EndDateAt { get; private set; }
    }
}
