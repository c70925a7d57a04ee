/*
 * Reads FAQ entries from m_faq, each with an id and raw title and description strings. Title and
 * Description pass those strings through Localizer.Localize each time they are read. Get returns
 * one entry or null, and GetList builds a list row by row through createInstanceFromData.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class FaqMaster
    {
        public FaqMaster(int id, string title, string description)
        {
            this.Id = id;
            this.title = title;
            this.description = description;
        }
        
        public int Id { get; private set; }
        public string title { get; private set; }
        public string Title { get { return Localizer.Localize(title); } }
        public string description { get; private set; }
        public string Description { get { return Localizer.Localize(description); } }

        public static FaqMaster Get(int id)
        {
            // The id is written into the query as decimal text, e.g. 5 gives "WHERE id = 5"; a
            // miss returns null.
            string sql = "SELECT * FROM m_faq WHERE id = {0}";
            sql = string.Format(sql, id);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            if (datalist.Count == 0)
            {
                return null;
            }
            return createInstanceFromData(datalist[0]);
        }

        private static FaqMaster createInstanceFromData(Dictionary<string, object> data)
        {
            int id = (int)(long)data["id"];
            // A database null in either text column stays null and is handed to Localize on read.
            string title = (string)data["title"];
            string description = (string)data["description"];
            return new FaqMaster(id, title, description);
        }

        /// <summary>
        /// The condition follows the table name after one space, e.g. "ORDER BY id"; null or empty
        /// selects all entries.
        /// </summary>
        public static List<FaqMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_faq";
            else
                sql = string.Format("SELECT * FROM m_faq {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<FaqMaster> list = new List<FaqMaster>();
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
