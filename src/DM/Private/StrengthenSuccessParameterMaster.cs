/*
 * Reads m_strengthen_success_parameter rows from the "default" SQLite database into immutable
 * objects keyed by id. Each object holds a success type, a weight, a rate, and start and end
 * values. Get returns the first row for an id or null, and GetList returns every row or those
 * filtered by a raw clause. Both go through the same column mapping.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class StrengthenSuccessParameterMaster
    {
        public StrengthenSuccessParameterMaster(int id,StrengthenResultSuccessType successType,int weight,int rate,long startAt,long endAt)
		{
            Id = id;
            SuccessType = successType;
            Weight = weight;
            Rate = rate;
            StartAt = startAt;
            EndAt = endAt;
		}

        public static StrengthenSuccessParameterMaster Get(int id)
        {
            string query = "SELECT * FROM m_strengthen_success_parameter WHERE id = {0}";
            query = string.Format(query,id);
            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            if (list.Count == 0)
            {
                return null;
            }

            Dictionary<string, object> row = list[0];
            // start_at and end_at stay long with no narrowing. The other integer columns are
            // unboxed as long and cast to int, which in an unchecked context drops any high bits
            // beyond the int range. success_type is cast to the enum without a range check.
            return new StrengthenSuccessParameterMaster((int)(long)row["id"],(StrengthenResultSuccessType)(int)(long)row["success_type"],(int)(long)row["weight"],(int)(long)row["rate"],(long)row["start_at"],(long)row["end_at"]);
        }

        public static List<StrengthenSuccessParameterMaster> GetList(string condition = null)
        {
            string query = string.Empty;

            if (string.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_strengthen_success_parameter";
            }
            else
            {
                // condition is placed right after the table name, e.g. "WHERE success_type = 1".
                query = string.Format("SELECT * FROM m_strengthen_success_parameter {0}",condition );
            }

            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            List<StrengthenSuccessParameterMaster> instance_list = new List<StrengthenSuccessParameterMaster>();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                Dictionary<string, object> row = list[i];
                instance_list.Add( new StrengthenSuccessParameterMaster((int)(long)row["id"],(StrengthenResultSuccessType)(int)(long)row["success_type"],(int)(long)row["weight"],(int)(long)row["rate"],(long)row["start_at"],(long)row["end_at"]));
            }

            return instance_list;
        }

        public int Id { get; private set; }
        public StrengthenResultSuccessType SuccessType { get; private set; }
        public int Weight { get; private set; }
        public int Rate { get; private set; }
        /// <summary>
        /// Stored as a long exactly as read; this class does not compare it with any time.
        /// </summary>
        public long StartAt { get; private set; }
        public long EndAt { get; private set; }
    }
}
