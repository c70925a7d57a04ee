/*
 * Reads rows of the m_enemy_set table through the "default" SqliteDB connection and turns each row
 * into an EnemySetMaster whose setters are private, so values are fixed once built. Get fetches
 * one row by id and pattern, and GetList fetches every row or only those a caller-written clause
 * selects. Both hand each row dictionary to createInstanceFromData. A record holds a rate plus up
 * to three enemy ids for each of three waves. Only the first enemy of wave 1 is required; the
 * other eight slots may be null.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class EnemySetMaster
    {
        public EnemySetMaster(int id, int pattern, int rate, int wave1Enemy1MId, int? wave1Enemy2MId, int? wave1Enemy3MId, int? wave2Enemy1MId, int? wave2Enemy2MId, int? wave2Enemy3MId, int? wave3Enemy1MId, int? wave3Enemy2MId, int? wave3Enemy3MId)
        {
            this.Id = id;
            this.Pattern = pattern;
            this.Rate = rate;
            this.Wave1Enemy1MId = wave1Enemy1MId;
            this.Wave1Enemy2MId = wave1Enemy2MId;
            this.Wave1Enemy3MId = wave1Enemy3MId;
            this.Wave2Enemy1MId = wave2Enemy1MId;
            this.Wave2Enemy2MId = wave2Enemy2MId;
            this.Wave2Enemy3MId = wave2Enemy3MId;
            this.Wave3Enemy1MId = wave3Enemy1MId;
            this.Wave3Enemy2MId = wave3Enemy2MId;
            this.Wave3Enemy3MId = wave3Enemy3MId;
        }
        
        public int Id { get; private set; }
        public int Pattern { get; private set; }
        public int Rate { get; private set; }
        /// <summary>
        /// Unlike the other eight wave slots this one is a plain int, so every row must supply it;
        /// a null in wave1_enemy1_m_id makes createInstanceFromData throw instead of producing an
        /// empty slot.
        /// </summary>
        public int Wave1Enemy1MId { get; private set; }
        public int? Wave1Enemy2MId { get; private set; }
        public int? Wave1Enemy3MId { get; private set; }
        public int? Wave2Enemy1MId { get; private set; }
        public int? Wave2Enemy2MId { get; private set; }
        public int? Wave2Enemy3MId { get; private set; }
        public int? Wave3Enemy1MId { get; private set; }
        public int? Wave3Enemy2MId { get; private set; }
        public int? Wave3Enemy3MId { get; private set; }

        /// <summary>
        /// Both keys are written into the query as decimal text, e.g. id 12 and pattern 3 give
        /// "WHERE id = 12 AND pattern = 3". If no row matches, the result is null rather than an
        /// exception. If several rows match, only the first one returned is used.
        /// </summary>
        public static EnemySetMaster Get(int id, int pattern)
        {
            string sql = "SELECT * FROM m_enemy_set WHERE id = {0} AND pattern = {1}";
            sql = string.Format(sql, id, pattern);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            if (datalist.Count == 0)
            {
                return null;
            }
            return createInstanceFromData(datalist[0]);
        }

        private static EnemySetMaster createInstanceFromData(Dictionary<string, object> data)
        {
            // Integer columns arrive boxed as long, so each is unboxed to long first and then
            // narrowed to int; unboxing straight to int would throw InvalidCastException. A
            // missing key throws KeyNotFoundException and a null value throws on unboxing.
            int id = (int)(long)data["id"];
            int pattern = (int)(long)data["pattern"];
            int rate = (int)(long)data["rate"];
            int wave1Enemy1MId = (int)(long)data["wave1_enemy1_m_id"];
            // The cast to long? turns a database null into null, so the is-pattern fails and the
            // slot becomes null; a stored 7 matches and becomes 7. The same rule holds for every
            // optional slot below.
            int? wave1Enemy2MId = (long?)data["wave1_enemy2_m_id"] is long wave1Enemy2MIdValue ? (int)wave1Enemy2MIdValue : default(int?);
            int? wave1Enemy3MId = (long?)data["wave1_enemy3_m_id"] is long wave1Enemy3MIdValue ? (int)wave1Enemy3MIdValue : default(int?);
            int? wave2Enemy1MId = (long?)data["wave2_enemy1_m_id"] is long wave2Enemy1MIdValue ? (int)wave2Enemy1MIdValue : default(int?);
            int? wave2Enemy2MId = (long?)data["wave2_enemy2_m_id"] is long wave2Enemy2MIdValue ? (int)wave2Enemy2MIdValue : default(int?);
            int? wave2Enemy3MId = (long?)data["wave2_enemy3_m_id"] is long wave2Enemy3MIdValue ? (int)wave2Enemy3MIdValue : default(int?);
            int? wave3Enemy1MId = (long?)data["wave3_enemy1_m_id"] is long wave3Enemy1MIdValue ? (int)wave3Enemy1MIdValue : default(int?);
            int? wave3Enemy2MId = (long?)data["wave3_enemy2_m_id"] is long wave3Enemy2MIdValue ? (int)wave3Enemy2MIdValue : default(int?);
            int? wave3Enemy3MId = (long?)data["wave3_enemy3_m_id"] is long wave3Enemy3MIdValue ? (int)wave3Enemy3MIdValue : default(int?);
            return new EnemySetMaster(id, pattern, rate, wave1Enemy1MId, wave1Enemy2MId, wave1Enemy3MId, wave2Enemy1MId, wave2Enemy2MId, wave2Enemy3MId, wave3Enemy1MId, wave3Enemy2MId, wave3Enemy3MId);
        }

        /// <summary>
        /// The condition is pasted after the table name with one space, so it must be a whole
        /// clause such as "WHERE pattern = 2" or "ORDER BY rate". A null or empty condition selects
        /// every row. No matching rows gives an empty list, not null.
        /// </summary>
        public static List<EnemySetMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_enemy_set";
            else
                sql = string.Format("SELECT * FROM m_enemy_set {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<EnemySetMaster> list = new List<EnemySetMaster>();
            // Rows are converted one by one in the order the query returned them, and imax reads
            // the count only once.
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
