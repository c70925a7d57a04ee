/*
 * Reads rows of m_guild_login_bonus, each an id with start and end values kept as long, into
 * objects whose setters are private. Get returns the row for an id or null, and GetList returns
 * every row or those matching a clause written by the caller. Both build objects through
 * createInstanceFromData.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class GuildLoginBonusMaster
    {
        public GuildLoginBonusMaster(int id, long startAt, long endAt)
        {
            this.Id = id;
            this.StartAt = startAt;
            this.EndAt = endAt;
        }
        
        public int Id { get; private set; }
        public long StartAt { get; private set; }
        public long EndAt { get; private set; }

        public static GuildLoginBonusMaster Get(int id)
        {
            string sql = "SELECT * FROM m_guild_login_bonus WHERE id = {0}";
            // The id is inlined as decimal text, e.g. 3 gives "WHERE id = 3"; no match returns
            // null.
            sql = string.Format(sql, id);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            if (datalist.Count == 0)
            {
                return null;
            }
            return createInstanceFromData(datalist[0]);
        }

        private static GuildLoginBonusMaster createInstanceFromData(Dictionary<string, object> data)
        {
            int id = (int)(long)data["id"];
            // start_at and end_at are unboxed straight to long; a null or a non-integer value
            // throws.
            long startAt = (long)data["start_at"];
            long endAt = (long)data["end_at"];
            return new GuildLoginBonusMaster(id, startAt, endAt);
        }

        /// <summary>
        /// The condition is placed after the table name with one space, e.g. "WHERE end_at &gt;
        /// 50"; null or empty returns every row, and no match returns an empty list.
        /// </summary>
        public static List<GuildLoginBonusMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_guild_login_bonus";
            else
                sql = string.Format("SELECT * FROM m_guild_login_bonus {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<GuildLoginBonusMaster> list = new List<GuildLoginBonusMaster>();
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
