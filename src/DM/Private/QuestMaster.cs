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
    public class QuestMaster
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QuestMaster(
            int id,
            int orderIndex,
            string name,
            QuestCategory category,
            int? eventId,
            int? requireLevel,
            int? requireQuestMId,
            int stageMId,
            QuestDifficulty difficulty,
            int recommendRank,
            int? consumeItemMId,
            int consumeResourceAmount,
            int intimacy,
            int? firstClearRewardItemMId,
            int firstClearRewardItemAmount,
            int enemySetMId,
            string daytimeBackgroundAssetPath,
            string nightBackgroundAssetPath,
            string daytimeBgmAssetPath,
            string nightBgmAssetPath,
            long openDateStartAt,
            long openDateEndAt)
        {
            Id = id;
            OrderIndex = orderIndex;
            this.name = name;
            Category = category;
            EventId = eventId;
            RequireLevel = requireLevel;
            RequireQuestMId = requireQuestMId;
            StageMId = stageMId;
            Difficulty = difficulty;
            RecommendRank = recommendRank;
            ConsumeItemMId = consumeItemMId;
            ConsumeResourceAmount = consumeResourceAmount;
            Intimacy = intimacy;
            FirstClearRewardItemMId = firstClearRewardItemMId;
            FirstClearRewardItemAmount = firstClearRewardItemAmount;
            EnemySetMId = enemySetMId;
            DaytimeBackgroundAssetPath = daytimeBackgroundAssetPath;
            NightBackgroundAssetPath = nightBackgroundAssetPath;
            DaytimeBgmAssetPath = daytimeBgmAssetPath;
            NightBgmAssetPath = nightBgmAssetPath;
            OpenDateStartAt = openDateStartAt;
            OpenDateEndAt = openDateEndAt;
        }

        public static QuestMaster Get(int id)
        {
            string sql = "SELECT * FROM m_quest WHERE id = {0}";
            sql = string.Format(sql, id);
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);
            if (queryAll.Count == 0) return null;

            Dictionary<string, object> r = queryAll[0];
            var master = new QuestMaster(
                (int)(long)r["id"],
                (int)(long)r["order_index"],
                (string)r["name"],
                (QuestCategory)(int)(long)r["category"],
                (r["event_id"] != null) ? ((int?)(long)r["event_id"]) : null,
                (r["require_level"] != null) ? ((int?)(long)r["require_level"]) : null,
                (r["require_quest_m_id"] != null) ? ((int?)(long)r["require_quest_m_id"]) : null,
                (int)(long)r["stage_m_id"],
                (QuestDifficulty)(int)(long)r["difficulty"],
                (int)(long)r["recommend_rank"],
                (r["consume_item_m_id"] != null) ? ((int?)(long)r["consume_item_m_id"]) : null,
                (int)(long)r["consume_resource_amount"],
                (int)(long)r["intimacy"],
                (r["first_clear_reward_item_m_id"] != null) ? ((int?)(long)r["first_clear_reward_item_m_id"]) : null,
                (int)(long)r["first_clear_reward_item_amount"],
                (int)(long)r["enemy_set_m_id"],
                (string)r["daytime_background_asset_path"],
                (string)r["night_background_asset_path"],
                (string)r["daytime_bgm_asset_path"],
                (string)r["night_bgm_asset_path"],
                (long)r["open_date_start_at"],
                (long)r["open_date_end_at"]);
            return master;
        }

        public static List<QuestMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_quest";
            }
            else
            {
                sql = string.Format("SELECT * FROM m_quest {0}", condition);
            }
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);

            var l = new List<QuestMaster>();
            var c = queryAll.Count;
            for (int i = 0; i < c; i++)
            {
                Dictionary<string, object> r = queryAll[i];
                l.Add(new QuestMaster(
                (int)(long)r["id"],
                (int)(long)r["order_index"],
                (string)r["name"],
                (QuestCategory)(int)(long)r["category"],
                (r["event_id"] != null) ? ((int?)(long)r["event_id"]) : null,
                (r["require_level"] != null) ? ((int?)(long)r["require_level"]) : null,
                (r["require_quest_m_id"] != null) ? ((int?)(long)r["require_quest_m_id"]) : null,
                (int)(long)r["stage_m_id"],
                (QuestDifficulty)(int)(long)r["difficulty"],
                (int)(long)r["recommend_rank"],
                (r["consume_item_m_id"] != null) ? ((int?)(long)r["consume_item_m_id"]) : null,
                (int)(long)r["consume_resource_amount"],
                (int)(long)r["intimacy"],
                (r["first_clear_reward_item_m_id"] != null) ? ((int?)(long)r["first_clear_reward_item_m_id"]) : null,
                (int)(long)r["first_clear_reward_item_amount"],
                (int)(long)r["enemy_set_m_id"],
                (string)r["daytime_background_asset_path"],
                (string)r["night_background_asset_path"],
                (string)r["daytime_bgm_asset_path"],
                (string)r["night_bgm_asset_path"],
                (long)r["open_date_start_at"],
                (long)r["open_date_end_at"]));
            }
            return l;
        }

        /// <summary>ID</summary>
        public int Id { get; private set; }
        /// <summary>表示優先順</summary>
        public int OrderIndex { get; private set; }
        /// <summary>ローカライズ前の名前</summary>
        public string name { get; private set; }
        /// <summary>ローカライズ済の名前</summary>
        public string Name { get { return Localizer.Localize(name); } }
        /// <summary>クエストのカテゴリ</summary>
        public QuestCategory Category { get; private set; }
        /// <summary>イベントID</summary>
        public int? EventId { get; private set; }
        /// <summary>出現条件になる提督Lv</summary>
        public int? RequireLevel { get; private set; }
        /// <summary>出現条件になるクエストID</summary>
        public int? RequireQuestMId { get; private set; }
        /// <summary>バトルステージマスタのID</summary>
        public int StageMId { get; private set; }
        /// <summary>クエストの難易度</summary>
        public QuestDifficulty Difficulty { get; private set; }
        /// <summary>推奨レベル</summary>
        public int RecommendRank { get; private set; }
        /// <summary>攻略に消費するアイテムのID</summary>
        public int? ConsumeItemMId { get; private set; }
        /// <summary>攻略に消費する軍資金</summary>
        public int ConsumeResourceAmount { get; private set; }
        /// <summary>親密度上昇値</summary>
        public int Intimacy { get; private set; }
        /// <summary>初回クリア報酬アイテムのID</summary>
        public int? FirstClearRewardItemMId { get; private set; }
        /// <summary>初回クリア報酬アイテムの数量</summary>
        public int FirstClearRewardItemAmount { get; private set; }
        /// <summary>敵セットマスタのID</summary>
        public int EnemySetMId { get; private set; }
        /// <summary>昼背景画像アセットパス</summary>
        public string DaytimeBackgroundAssetPath { get; private set; }
        /// <summary>夜背景画像アセットパス</summary>
        public string NightBackgroundAssetPath { get; private set; }
        /// <summary>昼BGMアセットパス</summary>
        public string DaytimeBgmAssetPath { get; private set; }
        /// <summary>夜BGMアセットパス</summary>
        public string NightBgmAssetPath { get; private set; }
        /// <summary>解放日範囲開始日時</summary>
        public long OpenDateStartAt { get; private set; }
        /// <summary>解放日範囲終了日時</summary>
        public long OpenDateEndAt { get; private set; }
    }
}
