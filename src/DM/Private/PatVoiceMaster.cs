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
    public class PatVoiceMaster
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PatVoiceMaster(
            int characterMId,
            PatVoicePointType pointType,
            int id,
            string serif,
            string voiceAssetPath,
            CharacterPoseType characterPoseType,
            long starAt,
            long endAt)
        {
            CharacterMId = characterMId;
            PointType = pointType;
            Id = id;
            this.serif = serif;
            VoiceAssetPath = voiceAssetPath;
            CharacterPoseType = characterPoseType;
            StarAt = starAt;
            EndAt = endAt;
        }

        public static PatVoiceMaster Get(int characterMId, PatVoicePointType pointType, int id)
        {
            string sql = "SELECT * FROM m_pat_voice WHERE character_m_id = {0} AND point_type = {1} AND id = {2}";
            sql = string.Format(sql, characterMId, (int)pointType, id);
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);
            if (queryAll.Count == 0) return null;

            Dictionary<string, object> r = queryAll[0];
            var master = new PatVoiceMaster(
                (int)(long)r["character_m_id"],
                (PatVoicePointType)(int)(long)r["point_type"],
                (int)(long)r["id"],
                (string)r["serif"],
                (string)r["voice_asset_path"],
                (CharacterPoseType)(int)(long)r["character_pose_type"],
                (long)r["star_at"],
                (long)r["end_at"]);
            return master;
        }

        public static List<PatVoiceMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_pat_voice";
            }
            else
            {
                sql = string.Format("SELECT * FROM m_pat_voice {0}", condition);
            }
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);

            var l = new List<PatVoiceMaster>();
            var c = queryAll.Count;
            for (int i = 0; i < c; i++)
            {
                Dictionary<string, object> r = queryAll[i];
                l.Add(new PatVoiceMaster(
                    (int)(long)r["character_m_id"],
                    (PatVoicePointType)(int)(long)r["point_type"],
                    (int)(long)r["id"],
                    (string)r["serif"],
                    (string)r["voice_asset_path"],
                    (CharacterPoseType)(int)(long)r["character_pose_type"],
                    (long)r["star_at"],
                    (long)r["end_at"]));
            }
            return l;
        }

        /// <summary>キャラクターマスタID</summary>
        public int CharacterMId { get; private set; }
        /// <summary>ポイントタイプ</summary>
        public PatVoicePointType PointType { get; private set; }
        /// <summary>ID</summary>
        public int Id { get; private set; }
        /// <summary>ローカライズ前のセリフ</summary>
        public string serif { get; private set; }
        /// <summary>ローカライズ済のセリフ</summary>
        public string Serif { get { return Localizer.Localize(serif); } }
        /// <summary>ボイスアセットパス</summary>
        public string VoiceAssetPath { get; private set; }
        /// <summary>表示ポーズ</summary>
        public CharacterPoseType CharacterPoseType { get; private set; }
        /// <summary>表示開始日時</summary>
        public long StarAt { get; private set; }
        /// <summary>表示終了日時</summary>
        public long EndAt { get; private set; }
    }
}
