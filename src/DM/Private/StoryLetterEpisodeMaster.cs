/*
 * Loads m_story_letter_episode rows from the "default" SQLite database into immutable objects
 * keyed by character id and story index. Get returns the first row for one key or null. GetList
 * returns all rows or those matched by a raw clause, and both share one column mapping. The three
 * requirement columns are optional and come through as nullable ints. The title is kept raw and
 * localized on each read of Title.
 */
using System;
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class StoryLetterEpisodeMaster
    {
        /// <summary>
        /// The three nullable parameters stay null when their column holds no value.
        /// </summary>
        public StoryLetterEpisodeMaster(int characterMId,int storyIndex,string title,System.Nullable<int> requireCareLv,System.Nullable<int> requireItemMId,System.Nullable<int> requireItemAmmount,int rewardItemMId,int rewardItemAmount)
		{
            CharacterMId = characterMId;
            StoryIndex = storyIndex;
            this.title = title;
            RequireCareLv = requireCareLv;
            RequireItemMId = requireItemMId;
            RequireItemAmmount = requireItemAmmount;
            RewardItemMId = rewardItemMId;
            RewardItemAmount = rewardItemAmount;
		}

        public static StoryLetterEpisodeMaster Get(int characterMId, int storyIndex )
        {
            string query = "SELECT * FROM m_story_letter_episode WHERE character_m_id = {0} AND story_index = {1}";
            query = string.Format(query,characterMId, storyIndex );
            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            if (list.Count == 0)
            {
                // No episode for that character and index gives null. Any matches beyond the first
                // are ignored.
                return null;
            }

            Dictionary<string, object> row = list[0];
            // Optional columns are unboxed through Nullable<long> first. A null entry becomes a
            // null int?, and a present value such as 3L becomes 3. Unboxing a boxed long straight
            // to int? would throw InvalidCastException.
            return new StoryLetterEpisodeMaster((int)(long)row["character_m_id"], (int)(long)row["story_index"],(string)row["title"],(System.Nullable<int>)(System.Nullable<long>)row["require_care_lv"],(System.Nullable<int>)(System.Nullable<long>)row["require_item_m_id"],(System.Nullable<int>)(System.Nullable<long>)row["require_item_ammount"],(int)(long)row["reward_item_m_id"],(int)(long)row["reward_item_amount"]);
        }

        public static List<StoryLetterEpisodeMaster> GetList(string condition = null)
        {
            string query = string.Empty;

            if (string.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_story_letter_episode";
            }
            else
            {
                // condition is appended verbatim after the table name, e.g. "WHERE character_m_id
                // = 12".
                query = string.Format("SELECT * FROM m_story_letter_episode {0}",condition );
            }

            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            List<StoryLetterEpisodeMaster> instance_list = new List<StoryLetterEpisodeMaster>();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                Dictionary<string, object> row = list[i];
                instance_list.Add( new StoryLetterEpisodeMaster((int)(long)row["character_m_id"], (int)(long)row["story_index"],(string)row["title"],(System.Nullable<int>)(System.Nullable<long>)row["require_care_lv"],(System.Nullable<int>)(System.Nullable<long>)row["require_item_m_id"],(System.Nullable<int>)(System.Nullable<long>)row["require_item_ammount"],(int)(long)row["reward_item_m_id"],(int)(long)row["reward_item_amount"]));
            }

            return instance_list;
        }

        public int CharacterMId { get; private set; }
        public int StoryIndex { get; private set; }
        public string title { get; private set; }
        public string Title { get { return Localizer.Localize(title); } }
        /// <summary>
        /// Null when require_care_lv holds no value in the row.
        /// </summary>
        public System.Nullable<int> RequireCareLv { get; private set; }
        public System.Nullable<int> RequireItemMId { get; private set; }
        public System.Nullable<int> RequireItemAmmount { get; private set; }
        public int RewardItemMId { get; private set; }
        public int RewardItemAmount { get; private set; }
    }
}
