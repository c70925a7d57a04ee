/*
 * Loads campaign rows from m_gacha_campaign, each holding an id, start and end values kept as
 * 64-bit integers, and an int named Variable. The two range columns are unboxed straight to long
 * with no narrowing, while id and Variable are narrowed to int. Get finds one row by id, and
 * GetList returns all rows or those a clause selects.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class GachaCampaignMaster
    {
        public GachaCampaignMaster(int id, long startAt, long endAt, int variable)
        {
            this.Id = id;
            this.StartAt = startAt;
            this.EndAt = endAt;
            this.Variable = variable;
        }
        
        public int Id { get; private set; }
        public long StartAt { get; private set; }
        public long EndAt { get; private set; }
        public int Variable { get; private set; }

        public static GachaCampaignMaster Get(int id)
        {
            string sql = "SELECT * FROM m_gacha_campaign WHERE id = {0}";
            sql = string.Format(sql, id);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            // No row for the id gives null; callers must check before reading fields.
            if (datalist.Count == 0)
            {
                return null;
            }
            return createInstanceFromData(datalist[0]);
        }

        private static GachaCampaignMaster createInstanceFromData(Dictionary<string, object> data)
        {
            int id = (int)(long)data["id"];
            // start_at and end_at stay long. Narrowing them to int like the other columns would
            // wrap values beyond the int range, such as 5,000,000,000.
            long startAt = (long)data["start_at"];
            long endAt = (long)data["end_at"];
            int variable = (int)(long)data["variable"];
            return new GachaCampaignMaster(id, startAt, endAt, variable);
        }

        /// <summary>
        /// The condition is appended verbatim, e.g. "WHERE start_at &lt;= 100 AND end_at &gt; 100"
        /// gives the rows whose range covers 100.
        /// </summary>
        public static List<GachaCampaignMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_gacha_campaign";
            else
                sql = string.Format("SELECT * FROM m_gacha_campaign {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<GachaCampaignMaster> list = new List<GachaCampaignMaster>();
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
