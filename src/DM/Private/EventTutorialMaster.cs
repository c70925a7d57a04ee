/*
 * Supplies event tutorial pages from m_event_tutorial. Each row is one page, identified by event
 * kind, event id and page index, and holds an asset path, a title and text. The raw title and text
 * are kept in the lower-case properties, while Title and Text pass them through Localizer.Localize
 * on every read, so nothing is cached. Get fetches one page and GetList a set of pages, both
 * through createInstanceFromData.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class EventTutorialMaster
    {
        public EventTutorialMaster(EventKind eventKind, int eventId, string title, int pageIndex, string assetPath, string text)
        {
            this.EventKind = eventKind;
            this.EventId = eventId;
            this.title = title;
            this.PageIndex = pageIndex;
            this.AssetPath = assetPath;
            this.text = text;
        }
        
        public EventKind EventKind { get; private set; }
        public int EventId { get; private set; }
        public string title { get; private set; }
        public string Title { get { return Localizer.Localize(title); } }
        public int PageIndex { get; private set; }
        public string AssetPath { get; private set; }
        public string text { get; private set; }
        public string Text { get { return Localizer.Localize(text); } }

        public static EventTutorialMaster Get(EventKind eventKind, int eventId, int pageIndex)
        {
            string sql = "SELECT * FROM m_event_tutorial WHERE event_kind = {0} AND event_id = {1} AND page_index = {2}";
            // The enum is cast to int so that its number goes into the query. Without the cast,
            // string.Format would write the member's name, which cannot match the integer column.
            sql = string.Format(sql, (int)eventKind, eventId, pageIndex);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            if (datalist.Count == 0)
            {
                return null;
            }
            // A missing page returns null; if several rows match, only the first one returned is
            // used.
            return createInstanceFromData(datalist[0]);
        }

        private static EventTutorialMaster createInstanceFromData(Dictionary<string, object> data)
        {
            // The stored integer becomes an EventKind without a range check, so a number with no
            // named member still produces an EventKind value.
            EventKind eventKind = (EventKind)(int)(long)data["event_kind"];
            int eventId = (int)(long)data["event_id"];
            // Text columns are cast straight to string, so a database null stays null and is what
            // Localize receives when Title or Text is read.
            string title = (string)data["title"];
            int pageIndex = (int)(long)data["page_index"];
            string assetPath = (string)data["asset_path"];
            string text = (string)data["text"];
            return new EventTutorialMaster(eventKind, eventId, title, pageIndex, assetPath, text);
        }

        /// <summary>
        /// The clause is appended as written, e.g. "WHERE event_id = 9 ORDER BY page_index" returns
        /// one event's pages in page order.
        /// </summary>
        public static List<EventTutorialMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_event_tutorial";
            else
                sql = string.Format("SELECT * FROM m_event_tutorial {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<EventTutorialMaster> list = new List<EventTutorialMaster>();
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
