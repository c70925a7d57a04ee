/*
 * Provides voice lines from m_generic_voice, keyed by character id, voice type and id. Each line
 * has its text, a pose type and the path of its voice asset. Serif localizes the raw serif string
 * on every read. Get needs all three keys and returns null when no row matches. GetList returns
 * the rows picked by an optional clause; for example, "WHERE character_m_id = 10 AND voice_type =
 * 2" gives all lines of one type for one character.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class GenericVoiceMaster
    {
        public GenericVoiceMaster(int characterMId, VoiceType voiceType, int id, string serif, CharacterPoseType characterPoseType, string voiceAssetPath)
        {
            this.CharacterMId = characterMId;
            this.VoiceType = voiceType;
            this.Id = id;
            this.serif = serif;
            this.CharacterPoseType = characterPoseType;
            this.VoiceAssetPath = voiceAssetPath;
        }
        
        public int CharacterMId { get; private set; }
        public VoiceType VoiceType { get; private set; }
        public int Id { get; private set; }
        public string serif { get; private set; }
        public string Serif { get { return Localizer.Localize(serif); } }
        public CharacterPoseType CharacterPoseType { get; private set; }
        public string VoiceAssetPath { get; private set; }

        public static GenericVoiceMaster Get(int characterMId, VoiceType voiceType, int id)
        {
            string sql = "SELECT * FROM m_generic_voice WHERE character_m_id = {0} AND voice_type = {1} AND id = {2}";
            // voiceType is cast to int so the query compares numbers, e.g. character 10, type 2
            // and id 1 give "character_m_id = 10 AND voice_type = 2 AND id = 1".
            sql = string.Format(sql, characterMId, (int)voiceType, id);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            if (datalist.Count == 0)
            {
                return null;
            }
            return createInstanceFromData(datalist[0]);
        }

        private static GenericVoiceMaster createInstanceFromData(Dictionary<string, object> data)
        {
            int characterMId = (int)(long)data["character_m_id"];
            // Both enum columns are converted from their stored integers with no range check.
            VoiceType voiceType = (VoiceType)(int)(long)data["voice_type"];
            int id = (int)(long)data["id"];
            // A database null in serif stays null until Serif passes it to Localize.
            string serif = (string)data["serif"];
            CharacterPoseType characterPoseType = (CharacterPoseType)(int)(long)data["character_pose_type"];
            string voiceAssetPath = (string)data["voice_asset_path"];
            return new GenericVoiceMaster(characterMId, voiceType, id, serif, characterPoseType, voiceAssetPath);
        }

        /// <summary>
        /// Null or empty loads every voice line of every character.
        /// </summary>
        public static List<GenericVoiceMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_generic_voice";
            else
                sql = string.Format("SELECT * FROM m_generic_voice {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<GenericVoiceMaster> list = new List<GenericVoiceMaster>();
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
