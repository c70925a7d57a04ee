/*
 * Loads rows of m_reward_voice into immutable voice-line records keyed by a character id together
 * with an id. Each record holds the name and spoken text, both localized on read, a pose, a voice
 * asset path and two optional integer requirements. Get needs both key parts and returns null when
 * no row matches. GetList maps every row, optionally filtered by a SQL clause appended verbatim.
 */
using System;
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class RewardVoiceMaster
    {
        public int CharacterMId { get; private set; }
        public int Id { get; private set; }
        /// <summary>
        /// Raw key; Name localizes it on each access, and serif and Serif work the same way.
        /// </summary>
        public string name { get; private set; }
        public string Name { get { return Localizer.Localize(name); } }
        public string serif { get; private set; }
        public string Serif { get { return Localizer.Localize(serif); } }
        public CharacterPoseType CharacterPoseType { get; private set; }
        public string VoiceAssetPath { get; private set; }
        /// <summary>
        /// Null when require_care_lv comes back as null, because it is read through a nullable
        /// cast; RequireStoryIndex follows the same rule.
        /// </summary>
        public int? RequireCareLv { get; private set; }
        public int? RequireStoryIndex { get; private set; }

        public RewardVoiceMaster(int characterMId, int id, string name, string serif, CharacterPoseType characterPoseType, string voiceAssetPath, int? requireCareLv, int? requireStoryIndex)
        {
            CharacterMId = characterMId;
            Id = id;
            this.name = name;
            this.serif = serif;
            CharacterPoseType = characterPoseType;
            VoiceAssetPath = voiceAssetPath;
            RequireCareLv = requireCareLv;
            RequireStoryIndex = requireStoryIndex;
        }

        public static RewardVoiceMaster Get(int characterMId, int id)
        {
            var query = "SELECT * FROM m_reward_voice WHERE character_m_id = {0} AND id = {1}";
            // Example: characterMId 2 and id 5 give SELECT * FROM m_reward_voice WHERE
            // character_m_id = 2 AND id = 5.
            query = String.Format(query, characterMId, id);

            var result = SqliteDB.Get("default").ExecuteQuery(query);
            if (result.Count == 0)
            {
                return null;
            }
            else
            {
                Dictionary<string, object> values = result[0];
                // Only the two require columns may be null; every other numeric column must hold
                // an integer boxed as long, or unboxing throws.
                return new RewardVoiceMaster((int)(long)values["character_m_id"], (int)(long)values["id"], (string)values["name"], (string)values["serif"], (CharacterPoseType)(int)(long)values["character_pose_type"], (string)values["voice_asset_path"], (int?)(long?)values["require_care_lv"], (int?)(long?)values["require_story_index"]);
            }
        }

        public static List<RewardVoiceMaster> GetList(string condition = null)
        {
            var query = string.Empty;
            if (String.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_reward_voice";
            }
            else
            {
                // Example: WHERE character_m_id = 2 ORDER BY id lists that character's voices in
                // order of id.
                query = String.Format("SELECT * FROM m_reward_voice {0}", condition);
            }

            var result = SqliteDB.Get("default").ExecuteQuery(query);

            // An empty result gives an empty list, never null.
            var resultList = new List<RewardVoiceMaster>();
            for (int i = 0, imax = result.Count; i < imax; i++)
            {
                var values = result[i];
                resultList.Add(new RewardVoiceMaster((int)(long)values["character_m_id"], (int)(long)values["id"], (string)values["name"], (string)values["serif"], (CharacterPoseType)(int)(long)values["character_pose_type"], (string)values["voice_asset_path"], (int?)(long?)values["require_care_lv"], (int?)(long?)values["require_story_index"]));
            }

            return resultList;
        }
    }
}
