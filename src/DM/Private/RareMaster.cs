/*
 * Maps rows of the m_rare table, each pairing a rarity value with a maximum level, into immutable
 * RareMaster objects. Get looks up a single rarity and returns null when it is absent. GetList
 * returns every row, optionally narrowed by a SQL clause appended verbatim.
 */
using System;
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class RareMaster
    {
        public int Rare { get; private set; }
        public int MaxLv { get; private set; }

        public RareMaster(int rare, int maxLv)
        {
            Rare = rare;
            MaxLv = maxLv;
        }

        public static RareMaster Get(int rare)
        {
            var query = "SELECT * FROM m_rare WHERE rare = {0}";
            query = String.Format(query, rare);

            var result = SqliteDB.Get("default").ExecuteQuery(query);
            if (result.Count == 0)
            {
                return null;
            }
            else
            {
                Dictionary<string, object> values = result[0];
                // Both columns must arrive boxed as long and be present in the row; anything else
                // throws while unboxing.
                return new RareMaster((int)(long)values["rare"], (int)(long)values["max_lv"]);
            }
        }

        public static List<RareMaster> GetList(string condition = null)
        {
            var query = string.Empty;
            if (String.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_rare";
            }
            else
            {
                // Example: WHERE rare <= 3 yields SELECT * FROM m_rare WHERE rare <= 3.
                query = String.Format("SELECT * FROM m_rare {0}", condition);
            }

            var result = SqliteDB.Get("default").ExecuteQuery(query);

            // An empty result gives an empty list, never null.
            var resultList = new List<RareMaster>();
            for (int i = 0, imax = result.Count; i < imax; i++)
            {
                var values = result[i];
                resultList.Add(new RareMaster((int)(long)values["rare"], (int)(long)values["max_lv"]));
            }

            return resultList;
        }
    }
}
