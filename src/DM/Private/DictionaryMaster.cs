/*
 * Reads text entries from m_dictionary in the "default" SQLite database. Each entry holds a key, a
 * Japanese string and an English string. Get matches one dic_key written as a quoted literal, and
 * GetList returns the rows for an optional clause.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class DictionaryMaster
    {
        public DictionaryMaster(string dicKey, string ja, string en)
        {
            this.DicKey = dicKey;
            this.Ja = ja;
            this.En = en;
        }

        /// <summary>
        /// 指定した dic_key に一致するレコードを返す
        /// 一致するレコードがなければ null を返す
        /// </summary>
        public static DictionaryMaster Get(string dicKey)
        {
            string query = "SELECT * FROM m_dictionary WHERE dic_key = \"{0}\"";
            // Double quotes in dicKey are doubled so the key stays inside its literal, so a"b is
            // sent as "a""b".
            query = string.Format(query, dicKey == null ? null : dicKey.Replace("\"", "\"\""));

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            // An unknown key returns null, and only the first matching row is used.
            if (results.Count == 0) { return null; }

            Dictionary<string, object> result = results[0];

            return new DictionaryMaster(
                (string)result["dic_key"],
                (string)result["ja"],
                (string)result["en"]);
        }

        /// <summary>
        /// 指定した条件 (任意) に一致するレコードのリストを返す
        /// 
        /// @param condition (任意) WHERE 句、ORDER BY 句など
        /// </summary>
        public static List<DictionaryMaster> GetList(string condition = null)
        {
            string query;

            // The clause is appended as written after the table name; null or empty returns every
            // entry.
            if (string.IsNullOrEmpty(condition)) { query = "SELECT * FROM m_dictionary"; }
            else { query = string.Format("SELECT * FROM m_dictionary {0}", condition); }

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            List<DictionaryMaster> list = new List<DictionaryMaster>();

            // Rows keep query order, and no matches give an empty list.
            for (int i = 0, size = results.Count; i < size; i++)
            {
                Dictionary<string, object> result = results[i];

                list.Add(new DictionaryMaster(
                    (string)result["dic_key"],
                    (string)result["ja"],
                    (string)result["en"]));
            }

            return list;
        }

        // dic_key カラム (TEXT)
        public string DicKey { get; private set; }

        // ja カラム (TEXT)
        public string Ja { get; private set; }

        // en カラム (TEXT)
        public string En { get; private set; }
    }
}
