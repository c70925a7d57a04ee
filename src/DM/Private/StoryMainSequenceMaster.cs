/*
 * Maps m_story_main_sequence rows from the "default" SQLite database to immutable objects keyed by
 * chapter id, story index and sequence index. Get returns the first row for a full key or null.
 * GetList returns all rows or those picked by a raw SQL clause, each built through the same column
 * mapping.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class StoryMainSequenceMaster
    {
        public StoryMainSequenceMaster(int storyChapterMId,int storyIndex,int sequenceIndex,bool skippable,int jumpIndex,int actionMId)
		{
            StoryChapterMId = storyChapterMId;
            StoryIndex = storyIndex;
            SequenceIndex = sequenceIndex;
            Skippable = skippable;
            JumpIndex = jumpIndex;
            ActionMId = actionMId;
		}

        public static StoryMainSequenceMaster Get(int storyChapterMId, int storyIndex, int sequenceIndex )
        {
            string query = "SELECT * FROM m_story_main_sequence WHERE story_chapter_m_id = {0} AND story_index = {1} AND sequence_index = {2}";
            // All three keys become literals in the SQL text. For example, (2, 5, 0) gives "...
            // story_chapter_m_id = 2 AND story_index = 5 AND sequence_index = 0".
            query = string.Format(query,storyChapterMId, storyIndex, sequenceIndex );
            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            if (list.Count == 0)
            {
                return null;
            }

            Dictionary<string, object> row = list[0];
            // skippable counts as true for any nonzero stored number, so 1 gives true and 0 gives
            // false.
            return new StoryMainSequenceMaster((int)(long)row["story_chapter_m_id"], (int)(long)row["story_index"],(int)(long)row["sequence_index"],0L != (long)row["skippable"],(int)(long)row["jump_index"],(int)(long)row["action_m_id"]);
        }

        public static List<StoryMainSequenceMaster> GetList(string condition = null)
        {
            string query = string.Empty;

            if (string.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_story_main_sequence";
            }
            else
            {
                // condition needs its own WHERE or ORDER BY because it directly follows the table
                // name.
                query = string.Format("SELECT * FROM m_story_main_sequence {0}",condition );
            }

            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            List<StoryMainSequenceMaster> instance_list = new List<StoryMainSequenceMaster>();
            // max is read once before the loop, and rows keep the order the query returned.
            for (int i = 0, max = list.Count; i < max; i++)
            {
                Dictionary<string, object> row = list[i];
                instance_list.Add( new StoryMainSequenceMaster((int)(long)row["story_chapter_m_id"], (int)(long)row["story_index"],(int)(long)row["sequence_index"],0L != (long)row["skippable"],(int)(long)row["jump_index"],(int)(long)row["action_m_id"]));
            }

            return instance_list;
        }

        public int StoryChapterMId { get; private set; }
        public int StoryIndex { get; private set; }
        public int SequenceIndex { get; private set; }
        public bool Skippable { get; private set; }
        public int JumpIndex { get; private set; }
        public int ActionMId { get; private set; }
    }
}
