/*
 * Maps m_story_main_chapter rows from the "default" SQLite database to immutable objects keyed by
 * a single id. Each object holds a name, a title and an asset path. Get returns the first row for
 * an id or null, and GetList returns all rows or those chosen by a raw clause. Name and Title run
 * the stored keys through Localizer each time they are read.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class StoryMainChapterMaster
    {
        public StoryMainChapterMaster(int id,string name,string title,string assetPath)
		{
            Id = id;
            this.name = name;
            this.title = title;
            AssetPath = assetPath;
		}

        public static StoryMainChapterMaster Get(int id)
        {
            string query = "SELECT * FROM m_story_main_chapter WHERE id = {0}";
            // For example, Get(4) queries "SELECT * FROM m_story_main_chapter WHERE id = 4".
            query = string.Format(query,id);
            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            if (list.Count == 0)
            {
                return null;
            }

            Dictionary<string, object> row = list[0];
            // id is unboxed as long and then narrowed to int. The three text columns are cast to
            // string, which keeps a null as null.
            return new StoryMainChapterMaster((int)(long)row["id"],(string)row["name"],(string)row["title"],(string)row["asset_path"]);
        }

        public static List<StoryMainChapterMaster> GetList(string condition = null)
        {
            string query = string.Empty;

            if (string.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_story_main_chapter";
            }
            else
            {
                // condition follows the table name verbatim, so it needs its own WHERE or ORDER
                // BY.
                query = string.Format("SELECT * FROM m_story_main_chapter {0}",condition );
            }

            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            List<StoryMainChapterMaster> instance_list = new List<StoryMainChapterMaster>();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                Dictionary<string, object> row = list[i];
                instance_list.Add( new StoryMainChapterMaster((int)(long)row["id"],(string)row["name"],(string)row["title"],(string)row["asset_path"]));
            }

            return instance_list;
        }

        public int Id { get; private set; }
        public string name { get; private set; }
        /// <summary>
        /// Calls Localizer on every read instead of caching the result.
        /// </summary>
        public string Name { get { return Localizer.Localize(name); } }
        public string title { get; private set; }
        public string Title { get { return Localizer.Localize(title); } }
        public string AssetPath { get; private set; }
    }
}
