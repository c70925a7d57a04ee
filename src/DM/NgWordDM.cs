/*
 * Checks text against the m_ng_word table in the default SQLite database. A string is rejected
 * when any stored word appears anywhere in it once whitespace is removed.
 */
using System;
using Product.DM.Private;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Product.DM
{
    /// <summary>
    /// NGワードのデータアクセスシステムだー
    /// </summary>
    public static class NgWordDM
    {
        static readonly Regex Pattern = new Regex(@"\s");

        /// <summary>
        /// 渡した文字列がNGなら false を返す
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Validate(string str)
        {
            string query = @"SELECT COUNT(*) AS cnt FROM m_ng_word WHERE '{0}' LIKE '%'||word||'%'";
            var db = SqliteDB.Get("default");
            // Single quotes are doubled to fit inside the SQL literal and all whitespace is
            // stripped, so "b ad" is tested as "bad" and spaced-out words still match.
            var SQL = string.Format(query, Pattern.Replace(str.Replace("'", "''"), string.Empty));
            var list = db.ExecuteQuery(SQL);
            // The COUNT result is read as long, and zero matches means the string passes.
            return (long)list[0]["cnt"] == 0;
        }

        /// <summary>
        /// NGだった文字列のインデックス一覧を返す
        /// </summary>
        /// <param name="strs"></param>
        /// <returns></returns>
        public static List<int> Validate(IList<string> strs)
        {
            var indices = new List<int>(strs.Count);

            // Collects the indices of failing strings in input order; the list is empty when all
            // of them pass.
            for(int index = 0; index < strs.Count; index++)
            {
                if (!Validate(strs[index]))
                {
                    indices.Add(index);
                }
            }

            return indices;
        }
    }
}
