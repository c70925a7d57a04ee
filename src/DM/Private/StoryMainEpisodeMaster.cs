/*
 * Loads m_story_main_episode rows from the "default" SQLite database into immutable objects keyed
 * by chapter id and story index. Get returns the first row for one key or null. GetList returns
 * every row or those filtered by a raw clause, and both use the same column mapping. Name and
 * title are stored as read and localized on each access. The unlock character list is kept as the
 * raw column string.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class StoryMainEpisodeMaster
    {
        public StoryMainEpisodeMaster(int storyChapterMId,int storyIndex,string name,string title,int requireUserLv,string unlockCharacterMIdList,int rewardItemMId,int rewardItemAmount)
		{
            StoryChapterMId = storyChapterMId;
            StoryIndex = storyIndex;
            this.name = name;
            this.title = title;
            RequireUserLv = requireUserLv;
            UnlockCharacterMIdList = unlockCharacterMIdList;
            RewardItemMId = rewardItemMId;
            RewardItemAmount = rewardItemAmount;
		}

        public static StoryMainEpisodeMaster Get(int storyChapterMId, int storyIndex )
        {
            string query = "SELECT * FROM m_story_main_episode WHERE story_chapter_m_id = {0} AND story_index = {1}";
            // For example, Get(2, 5) builds "... WHERE story_chapter_m_id = 2 AND story_index =
            // 5".
            query = string.Format(query,storyChapterMId, storyIndex );
            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            if (list.Count == 0)
            {
                // Null when the chapter has no episode at that index.
                return null;
            }

            Dictionary<string, object> row = list[0];
            // Integer columns are unboxed as long before being narrowed to int, since unboxing a
            // boxed long as int throws. unlock_character_m_id_list is cast to string and is not
            // parsed here.
            return new StoryMainEpisodeMaster((int)(long)row["story_chapter_m_id"], (int)(long)row["story_index"],(string)row["name"],(string)row["title"],(int)(long)row["require_user_lv"],(string)row["unlock_character_m_id_list"],(int)(long)row["reward_item_m_id"],(int)(long)row["reward_item_amount"]);
        }

        public static List<StoryMainEpisodeMaster> GetList(string condition = null)
        {
            string query = string.Empty;

            if (string.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_story_main_episode";
            }
            else
            {
                // condition is appended after the table name as given, e.g. "WHERE
                // story_chapter_m_id = 2 ORDER BY story_index".
                query = string.Format("SELECT * FROM m_story_main_episode {0}",condition );
            }

            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            List<StoryMainEpisodeMaster> instance_list = new List<StoryMainEpisodeMaster>();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                Dictionary<string, object> row = list[i];
                instance_list.Add( new StoryMainEpisodeMaster((int)(long)row["story_chapter_m_id"], (int)(long)row["story_index"],(string)row["name"],(string)row["title"],(int)(long)row["require_user_lv"],(string)row["unlock_character_m_id_list"],(int)(long)row["reward_item_m_id"],(int)(long)row["reward_item_amount"]));
            }

            return instance_list;
        }

        public int StoryChapterMId { get; private set; }
        public int StoryIndex { get; private set; }
        public string name { get; private set; }
        public string Name { get { return Localizer.Localize(name); } }
        public string title { get; private set; }
        public string Title { get { return Localizer.Localize(title); } }
        public int RequireUserLv { get; private set; }
        /// <summary>
        /// Kept as the unparsed column text; this class does not split it into ids.
        /// </summary>
        public string UnlockCharacterMIdList { get; private set; }
        public int RewardItemMId { get; private set; }
        public int RewardItemAmount { get; private set; }
    }
}
