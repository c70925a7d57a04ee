/*
 * Loads rows of m_reward_voice_event into immutable records of one voice line. Each record holds
 * the line's name and spoken text, both localized when read, plus a pose, a voice asset path, an
 * event kind and id, and three requirement strings. Rows are keyed by a character id together with
 * an id, and Get needs both parts to select a row; it returns null when none matches. GetList maps
 * every row that an optional appended clause lets through.
 */
using System;
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class RewardVoiceEventMaster
    {
        public int CharacterMId { get; private set; }
        public int Id { get; private set; }
        /// <summary>
        /// Raw key from the name column; Name localizes it on each read, and serif and Serif work
        /// the same way.
        /// </summary>
        public string name { get; private set; }
        public string Name { get { return Localizer.Localize(name); } }
        public string serif { get; private set; }
        public string Serif { get { return Localizer.Localize(serif); } }
        public CharacterPoseType CharacterPoseType { get; private set; }
        public string VoiceAssetPath { get; private set; }
        public EventKind EventKind { get; private set; }
        public int EventId { get; private set; }
        /// <summary>
        /// Kept as raw strings that nothing in this class parses or checks; a column that comes
        /// back null gives null.
        /// </summary>
        public string RequireVariable1 { get; private set; }
        public string RequireVariable2 { get; private set; }
        public string RequireVariable3 { get; private set; }

        public RewardVoiceEventMaster(int characterMId, int id, string name, string serif, CharacterPoseType characterPoseType, string voiceAssetPath, EventKind eventKind, int eventId, string requireVariable1, string requireVariable2, string requireVariable3)
        {
            CharacterMId = characterMId;
            Id = id;
            this.name = name;
            this.serif = serif;
            CharacterPoseType = characterPoseType;
            VoiceAssetPath = voiceAssetPath;
            EventKind = eventKind;
            EventId = eventId;
            RequireVariable1 = requireVariable1;
            RequireVariable2 = requireVariable2;
            RequireVariable3 = requireVariable3;
        }

        /// <summary>
        /// Both parts of the key are required, because id alone does not pick out a row in this
        /// lookup.
        /// </summary>
        public static RewardVoiceEventMaster Get(int characterMId, int id)
        {
            var query = "SELECT * FROM m_reward_voice_event WHERE character_m_id = {0} AND id = {1}";
            // Example: characterMId 3 and id 7 give SELECT * FROM m_reward_voice_event WHERE
            // character_m_id = 3 AND id = 7.
            query = String.Format(query, characterMId, id);

            var result = SqliteDB.Get("default").ExecuteQuery(query);
            if (result.Count == 0)
            {
                return null;
            }
            else
            {
                Dictionary<string, object> values = result[0];
                // Pose and event kind are stored as integers and cast to their enums after
                // unboxing as long; a number with no matching member still casts without error.
                return new RewardVoiceEventMaster((int)(long)values["character_m_id"], (int)(long)values["id"], (string)values["name"], (string)values["serif"], (CharacterPoseType)(int)(long)values["character_pose_type"], (string)values["voice_asset_path"], (EventKind)(int)(long)values["event_kind"], (int)(long)values["event_id"], (string)values["require_variable1"], (string)values["require_variable2"], (string)values["require_variable3"]);
            }
        }

        public static List<RewardVoiceEventMaster> GetList(string condition = null)
        {
            var query = string.Empty;
            if (String.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_reward_voice_event";
            }
            else
            {
                // Example: WHERE character_m_id = 3 returns all event voices of that character.
                query = String.Format("SELECT * FROM m_reward_voice_event {0}", condition);
            }

            var result = SqliteDB.Get("default").ExecuteQuery(query);

            var resultList = new List<RewardVoiceEventMaster>();
            for (int i = 0, imax = result.Count; i < imax; i++)
            {
                var values = result[i];
                // Mirrors the mapping in Get; keep both in step when columns change.
                resultList.Add(new RewardVoiceEventMaster((int)(long)values["character_m_id"], (int)(long)values["id"], (string)values["name"], (string)values["serif"], (CharacterPoseType)(int)(long)values["character_pose_type"], (string)values["voice_asset_path"], (EventKind)(int)(long)values["event_kind"], (int)(long)values["event_id"], (string)values["require_variable1"], (string)values["require_variable2"], (string)values["require_variable3"]));
            }

            return resultList;
        }
    }
}
