/*
 * Reads rows of m_character_pose in the "default" SQLite database into read-only pose records
 * keyed by character id and pose type. Get matches both keys, and GetList takes an optional
 * clause. Each row supplies a pose asset path and a face asset path, and each path has its own
 * integer X and Y center.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class CharacterPoseMaster
    {
        public CharacterPoseMaster(int characterMId, CharacterPoseType poseType, string poseAssetPath, int poseCenterX, int poseCenterY, string faceAssetPath, int faceCenterX, int faceCenterY)
        {
            // CharacterMId and PoseType together identify the record, and they are the pair Get
            // searches on.
            this.CharacterMId = characterMId;
            this.PoseType = poseType;
            this.PoseAssetPath = poseAssetPath;
            // The center coordinates are kept exactly as the integer columns hold them, with no
            // scaling or conversion here.
            this.PoseCenterX = poseCenterX;
            this.PoseCenterY = poseCenterY;
            this.FaceAssetPath = faceAssetPath;
            this.FaceCenterX = faceCenterX;
            this.FaceCenterY = faceCenterY;
        }

        /// <summary>
        /// 指定した character_m_id, pose_type に一致するレコードを返す
        /// 一致するレコードがなければ null を返す
        /// </summary>
        public static CharacterPoseMaster Get(int characterMId, CharacterPoseType poseType)
        {
            string query = "SELECT * FROM m_character_pose WHERE character_m_id = {0} AND pose_type = {1}";
            // The pose type is written as its integer value, so character 3 with a pose whose
            // value is 2 gives WHERE character_m_id = 3 AND pose_type = 2.
            query = string.Format(query, characterMId, (int)poseType);

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            // A missing pair returns null, and if several rows share the pair only the first is
            // used.
            if (results.Count == 0) { return null; }

            Dictionary<string, object> result = results[0];

            // Every INTEGER column is unboxed from long before narrowing, so all six must be
            // non-NULL; unboxing a null throws.
            return new CharacterPoseMaster(
                (int)(long)result["character_m_id"],
                (CharacterPoseType)(int)(long)result["pose_type"],
                (string)result["pose_asset_path"],
                (int)(long)result["pose_center_x"],
                (int)(long)result["pose_center_y"],
                (string)result["face_asset_path"],
                (int)(long)result["face_center_x"],
                (int)(long)result["face_center_y"]);
        }

        /// <summary>
        /// 指定した条件 (任意) に一致するレコードのリストを返す
        /// 
        /// @param condition (任意) WHERE 句、ORDER BY 句など
        /// </summary>
        public static List<CharacterPoseMaster> GetList(string condition = null)
        {
            string query;

            // The clause follows the table name unchanged and supplies its own keyword, for
            // example WHERE character_m_id = 3; null or empty loads every pose.
            if (string.IsNullOrEmpty(condition)) { query = "SELECT * FROM m_character_pose"; }
            else { query = string.Format("SELECT * FROM m_character_pose {0}", condition); }

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            List<CharacterPoseMaster> list = new List<CharacterPoseMaster>();

            // Records keep query order, and no rows give an empty list.
            for (int i = 0, size = results.Count; i < size; i++)
            {
                Dictionary<string, object> result = results[i];

                list.Add(new CharacterPoseMaster(
                (int)(long)result["character_m_id"],
                (CharacterPoseType)(int)(long)result["pose_type"],
                (string)result["pose_asset_path"],
                (int)(long)result["pose_center_x"],
                (int)(long)result["pose_center_y"],
                (string)result["face_asset_path"],
                (int)(long)result["face_center_x"],
                (int)(long)result["face_center_y"]));
            }

            return list;
        }

        // character_m_id
        public int CharacterMId { get; private set; }

        // pose_type
        public CharacterPoseType PoseType { get; private set; }

        // pose_asset_path カラム (TEXT)
        public string PoseAssetPath { get; private set; }

        // pose_center_x カラム (INTEGER)
        public int PoseCenterX { get; private set; }

        // pose_center_y カラム (INTEGER)
        public int PoseCenterY { get; private set; }

        // face_asset_path カラム (TEXT)
        public string FaceAssetPath { get; private set; }

        // face_center_x カラム (INTEGER)
        public int FaceCenterX { get; private set; }

        // face_center_y カラム (INTEGER)
        public int FaceCenterY { get; private set; }
    }
}
