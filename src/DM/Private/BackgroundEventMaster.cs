/*
 * Reads rows of m_background_event in the "default" SQLite database into read-only
 * background-event records. Get fetches one row by integer id, and GetList runs an optional
 * clause. Both decode every column the same way. The name column is kept exactly as stored, and
 * its localized text is produced from it on each read of Name through Localizer.Localize.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class BackgroundEventMaster
    {
        public BackgroundEventMaster(int id, string name, string thumbnailAssetPath, string assetPath, EventKind eventKind, int eventId, string requireVariable1, string requireVariable2, string requireVariable3)
        {
            this.Id = id;
            // The raw text is held in the lower-case name property, and Name returns
            // Localizer.Localize of it on every access, so the record keeps no localized copy.
            this.name = name;
            this.ThumbnailAssetPath = thumbnailAssetPath;
            this.AssetPath = assetPath;
            this.EventKind = eventKind;
            this.EventId = eventId;
            // The three require variables are kept as untouched TEXT; nothing here parses them.
            this.RequireVariable1 = requireVariable1;
            this.RequireVariable2 = requireVariable2;
            this.RequireVariable3 = requireVariable3;
        }

        /// <summary>
        /// 指定した id に一致するレコードを返す
        /// 一致するレコードがなければ null を返す
        /// </summary>
        public static BackgroundEventMaster Get(int id)
        {
            string query = "SELECT * FROM m_background_event WHERE id = {0}";
            // The id is formatted as a bare integer with no quoting, so an id of 7 gives WHERE id
            // = 7.
            query = string.Format(query, id);

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            // An unmatched id gives null, and for several matches only the first row returned is
            // used.
            if (results.Count == 0) { return null; }

            Dictionary<string, object> result = results[0];

            // event_kind and event_id arrive boxed as long and are unboxed to long before
            // narrowing, so these INTEGER columns must be non-NULL, since unboxing a null throws.
            return new BackgroundEventMaster(
                (int)(long)result["id"],
                (string)result["name"],
                (string)result["thumbnail_asset_path"],
                (string)result["asset_path"],
                (EventKind)(int)(long)result["event_kind"],
                (int)(long)result["event_id"],
                (string)result["require_variable1"],
                (string)result["require_variable2"],
                (string)result["require_variable3"]);
        }

        /// <summary>
        /// 指定した条件 (任意) に一致するレコードのリストを返す
        /// 
        /// @param condition (任意) WHERE 句、ORDER BY 句など
        /// </summary>
        public static List<BackgroundEventMaster> GetList(string condition = null)
        {
            string query;

            // condition follows the table name unchanged, so it needs its own keyword, for example
            // WHERE event_kind = 2 ORDER BY id; null or empty loads every row.
            if (string.IsNullOrEmpty(condition)) { query = "SELECT * FROM m_background_event"; }
            else { query = string.Format("SELECT * FROM m_background_event {0}", condition); }

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            List<BackgroundEventMaster> list = new List<BackgroundEventMaster>();

            // The row count is read once, and records are added in the order the query returns
            // them; no rows give an empty list.
            for (int i = 0, size = results.Count; i < size; i++)
            {
                Dictionary<string, object> result = results[i];

                list.Add(new BackgroundEventMaster(
                (int)(long)result["id"],
                (string)result["name"],
                (string)result["thumbnail_asset_path"],
                (string)result["asset_path"],
                (EventKind)(int)(long)result["event_kind"],
                (int)(long)result["event_id"],
                (string)result["require_variable1"],
                (string)result["require_variable2"],
                (string)result["require_variable3"]));
            }

            return list;
        }

        // id
        public int Id { get; private set; }

        // name カラム (TEXT)
        public string name { get; private set; }

        // name カラム (TEXT)
        public string Name { get { return Localizer.Localize(name); } }

        // thumbnail_asset_path カラム (TEXT)
        public string ThumbnailAssetPath { get; private set; }

        // asset_path カラム (TEXT)
        public string AssetPath { get; private set; }

        // event_kind カラム (INTEGER)
        public EventKind EventKind { get; private set; }

        // event_id カラム (INTEGER)
        public int EventId { get; private set; }

        // require_variable1 カラム (TEXT)
        public string RequireVariable1 { get; private set; }

        // require_variable2 カラム (TEXT)
        public string RequireVariable2 { get; private set; }

        // require_variable3 カラム (TEXT)
        public string RequireVariable3 { get; private set; }
    }
}
