/*
 * Maps rows of the m_asset_bundle table in the "default" SQLite database to read-only
 * AssetBundleMaster records. Get looks up one bundle by name and platform, putting the name in a
 * quoted literal and the platform in as an integer. GetList runs an optional caller-written
 * clause. Both turn each row dictionary into a record with the same column casts.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class AssetBundleMaster
    {
        public AssetBundleMaster(string name, Platform platform, string path, string hash, bool isEncrypted)
        {
            this.Name = name;
            this.Platform = platform;
            this.Path = path;
            this.Hash = hash;
            this.IsEncrypted = isEncrypted;
        }

        /// <summary>
        /// 指定した name と platform に一致するレコードを返す
        /// 一致するレコードがなければ null を返す
        /// </summary>
        public static AssetBundleMaster Get(string name, Platform platform)
        {
            string query = "SELECT * FROM m_asset_bundle WHERE name = \"{0}\" AND platform = {1}";
            // Each double quote in name is doubled, so a name such as a"b is sent as "a""b" and
            // stays inside the quotes, while platform is written as its integer value.
            query = string.Format(query, name == null ? null : name.Replace("\"", "\"\""), (int)platform);

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            // When several rows match, only the first row returned is used.
            if (results.Count == 0) { return null; }

            Dictionary<string, object> result = results[0];

            // INTEGER columns come back boxed as long, so they are unboxed to long before
            // narrowing to int or the enum, and they must be non-NULL; is_encrypted maps 0 to
            // false and any other value, such as 2, to true.
            return new AssetBundleMaster(
                (string)result["name"],
                (Platform)(int)(long)result["platform"],
                (string)result["path"],
                (string)result["hash"],
                ((long)result["is_encrypted"] == 0) ? false : true);
        }

        /// <summary>
        /// 指定した条件 (任意) に一致するレコードのリストを返す
        /// 
        /// @param condition (任意) WHERE 句、ORDER BY 句など
        /// </summary>
        public static List<AssetBundleMaster> GetList(string condition = null)
        {
            string query;

            // The condition is appended verbatim after the table name, so it starts with its own
            // keyword such as WHERE or ORDER BY; null or empty reads the whole table.
            if (string.IsNullOrEmpty(condition)) { query = "SELECT * FROM m_asset_bundle"; }
            else { query = string.Format("SELECT * FROM m_asset_bundle {0}", condition); }

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            List<AssetBundleMaster> list = new List<AssetBundleMaster>();

            for (int i = 0, size = results.Count; i < size; i++)
            {
                Dictionary<string, object> result = results[i];

                list.Add(new AssetBundleMaster(
                (string)result["name"],
                (Platform)(int)(long)result["platform"],
                (string)result["path"],
                (string)result["hash"],
                ((long)result["is_encrypted"] == 0) ? false : true));
            }

            return list;
        }

        // name カラム (TEXT)
        public string Name { get; private set; }

        // platform カラム (INTEGER)
        public Platform Platform { get; private set; }

        // path カラム (TEXT)
        public string Path { get; private set; }

        // hash カラム (TEXT)
        public string Hash { get; private set; }

        // is_encrypted カラム (INTEGER)
        public bool IsEncrypted { get; private set; }
    }
}
