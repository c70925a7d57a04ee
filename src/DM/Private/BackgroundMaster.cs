/*
 * Loads rows of m_background in the "default" SQLite database into read-only background records.
 * Get finds one by id, and GetList takes an optional clause. Both use the same row conversion. In
 * it, character_m_id, require_care_lv and require_story_index may be NULL, and they then become
 * null nullable ints.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class BackgroundMaster
    {
        public BackgroundMaster(int id, int? characterMId, string name, string thumbnailAssetPath, string assetPath, int? requireCareLv, int? requireStoryIndex)
        {
            this.Id = id;
            this.CharacterMId = characterMId;
            // Only the raw name text is stored here; Name localizes it on each read.
            this.name = name;
            this.ThumbnailAssetPath = thumbnailAssetPath;
            this.AssetPath = assetPath;
            // A null in RequireCareLv or RequireStoryIndex means the column was NULL in the row,
            // which differs from a stored 0.
            this.RequireCareLv = requireCareLv;
            this.RequireStoryIndex = requireStoryIndex;
        }

        /// <summary>
        /// 指定した id に一致するレコードを返す
        /// 一致するレコードがなければ null を返す
        /// </summary>
        public static BackgroundMaster Get(int id)
        {
            string query = "SELECT * FROM m_background WHERE id = {0}";
            // The integer id is inserted without quotes, so id 12 yields WHERE id = 12.
            query = string.Format(query, id);

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            // An unmatched id returns null, and when several rows match only the first is used.
            if (results.Count == 0) { return null; }

            Dictionary<string, object> result = results[0];

            // Each nullable column is tested against null before the double unbox, since unboxing
            // a null to long would throw; a stored 3 becomes (int?)3, and NULL stays null.
            return new BackgroundMaster(
                (int)(long)result["id"],
                (result["character_m_id"] != null) ? (int?)(int)(long)result["character_m_id"] : null,
                (string)result["name"],
                (string)result["thumbnail_asset_path"],
                (string)result["asset_path"],
                (result["require_care_lv"] != null) ? (int?)(int)(long)result["require_care_lv"] : null,
                (result["require_story_index"] != null) ? (int?)(int)(long)result["require_story_index"] : null);
        }

        /// <summary>
        /// 指定した条件 (任意) に一致するレコードのリストを返す
        /// 
        /// @param condition (任意) WHERE 句、ORDER BY 句など
        /// </summary>
        public static List<BackgroundMaster> GetList(string condition = null)
        {
            string query;

            // The clause is placed right after the table name, so it supplies its own WHERE or
            // ORDER BY; empty or null reads every background.
            if (string.IsNullOrEmpty(condition)) { query = "SELECT * FROM m_background"; }
            else { query = string.Format("SELECT * FROM m_background {0}", condition); }

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            List<BackgroundMaster> list = new List<BackgroundMaster>();

            // Rows are converted with the same mapping as Get and kept in query order; no rows
            // give an empty list.
            for (int i = 0, size = results.Count; i < size; i++)
            {
                Dictionary<string, object> result = results[i];

                list.Add(new BackgroundMaster(
                    (int)(long)result["id"],
                    (result["character_m_id"] != null) ? (int?)(int)(long)result["character_m_id"] : null,
                    (string)result["name"],
                    (string)result["thumbnail_asset_path"],
                    (string)result["asset_path"],
                    (result["require_care_lv"] != null) ? (int?)(int)(long)result["require_care_lv"] : null,
                    (result["require_story_index"] != null) ? (int?)(int)(long)result["require_story_index"] : null));
            }

            return list;
        }

        // id
        public int Id { get; private set; }

        // character_m_id
        public int? CharacterMId { get; private set; }

        // name カラム (TEXT)
        public string name { get; private set; }

        // name カラム (TEXT)
        public string Name { get { return Localizer.Localize(name); } }

        // thumbnail_asset_path カラム (TEXT)
        public string ThumbnailAssetPath { get; private set; }

        // asset_path カラム (TEXT)
        public string AssetPath { get; private set; }

        // require_care_lv カラム (INTEGER)
        public int? RequireCareLv { get; private set; }

        // require_story_index カラム (INTEGER)
        public int? RequireStoryIndex { get; private set; }
    }
}
