/*
 * Loads rows of the m_story_event_episode table from the "default" SQLite database into immutable
 * objects, one per row, keyed by event kind, event id and story index. Get builds a filtered query
 * for one key and returns the first row or null. GetList returns every row, or only those matching
 * a clause the caller supplies. Both convert each row through the same column-to-constructor
 * mapping. Name and title are stored as read, and the capitalised properties pass them through
 * Localizer on every read.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class StoryEventEpisodeMaster
    {
        public StoryEventEpisodeMaster(EventKind eventKind,int eventId,int storyIndex,string name,string title,string requireVariable1,string requireVariable2,string requireVariable3,int rewardItemMId,int rewardItemAmount)
		{
            EventKind = eventKind;
            EventId = eventId;
            StoryIndex = storyIndex;
            this.name = name;
            this.title = title;
            RequireVariable1 = requireVariable1;
            RequireVariable2 = requireVariable2;
            RequireVariable3 = requireVariable3;
            RewardItemMId = rewardItemMId;
            RewardItemAmount = rewardItemAmount;
		}

        public static StoryEventEpisodeMaster Get(EventKind eventKind,int eventId, int storyIndex )
        {
            // The placeholders are filled by string.Format, so the values end up in the SQL text
            // as literals.
            string query = "SELECT * FROM m_story_event_episode WHERE event_kind = {0} AND event_id = {1} AND story_index = {2}";
            // eventKind is cast to int so it is written as its number; formatting the enum
            // directly would write its member name. For example, a kind with value 2, event 10 and
            // story 3 gives "... event_kind = 2 AND event_id = 10 AND story_index = 3".
            query = string.Format(query,(int)eventKind,eventId, storyIndex );
            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            // An unknown key gives null rather than an exception, so callers must check the
            // result. If several rows match, only the first is used.
            if (list.Count == 0)
            {
                return null;
            }

            Dictionary<string, object> row = list[0];
            // Each integer column is unboxed as long and then narrowed to int, because unboxing a
            // boxed long straight to int throws InvalidCastException. A missing column throws
            // KeyNotFoundException.
            return new StoryEventEpisodeMaster((EventKind)(int)(long)row["event_kind"], (int)(long)row["event_id"],(int)(long)row["story_index"],(string)row["name"],(string)row["title"],(string)row["require_variable1"],(string)row["require_variable2"],(string)row["require_variable3"],(int)(long)row["reward_item_m_id"],(int)(long)row["reward_item_amount"]);
        }

        public static List<StoryEventEpisodeMaster> GetList(string condition = null)
        {
            string query = string.Empty;

            if (string.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_story_event_episode";
            }
            else
            {
                // The condition is placed after the table name unchanged, so it must carry its own
                // keyword, e.g. "WHERE event_id = 10 ORDER BY story_index".
                query = string.Format("SELECT * FROM m_story_event_episode {0}",condition );
            }

            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            List<StoryEventEpisodeMaster> instance_list = new List<StoryEventEpisodeMaster>();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                Dictionary<string, object> row = list[i];
                instance_list.Add( new StoryEventEpisodeMaster((EventKind)(int)(long)row["event_kind"], (int)(long)row["event_id"],(int)(long)row["story_index"],(string)row["name"],(string)row["title"],(string)row["require_variable1"],(string)row["require_variable2"],(string)row["require_variable3"],(int)(long)row["reward_item_m_id"],(int)(long)row["reward_item_amount"]));
            }

            return instance_list;
        }

        public EventKind EventKind { get; private set; }
        public int EventId { get; private set; }
        public int StoryIndex { get; private set; }
        public string name { get; private set; }
        /// <summary>
        /// Localized on every access. The lowercase name holds the key exactly as read from the
        /// row.
        /// </summary>
        public string Name { get { return Localizer.Localize(name); } }
        public string title { get; private set; }
        public string Title { get { return Localizer.Localize(title); } }
        public string RequireVariable1 { get; private set; }
        public string RequireVariable2 { get; private set; }
        public string RequireVariable3 { get; private set; }
        public int RewardItemMId { get; private set; }
        public int RewardItemAmount { get; private set; }
    }
}
