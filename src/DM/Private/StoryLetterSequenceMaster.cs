/*
 * Maps m_story_letter_sequence rows from the "default" SQLite database to immutable objects keyed
 * by character id, story index and sequence index. Get returns the first matching row or null.
 * GetList returns every row or those selected by a raw SQL clause, each built through the same
 * column mapping.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class StoryLetterSequenceMaster
    {
        public StoryLetterSequenceMaster(int characterMId,int storyIndex,int sequenceIndex,bool skippable,int jumpIndex,int actionMId)
		{
            CharacterMId = characterMId;
            StoryIndex = storyIndex;
            SequenceIndex = sequenceIndex;
            Skippable = skippable;
            JumpIndex = jumpIndex;
            ActionMId = actionMId;
		}

        public static StoryLetterSequenceMaster Get(int characterMId, int storyIndex, int sequenceIndex )
        {
            string query = "SELECT * FROM m_story_letter_sequence WHERE character_m_id = {0} AND story_index = {1} AND sequence_index = {2}";
            // The three keys are written into the SQL text as decimal literals. For example, (12,
            // 1, 4) gives "... character_m_id = 12 AND story_index = 1 AND sequence_index = 4".
            query = string.Format(query,characterMId, storyIndex, sequenceIndex );
            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            if (list.Count == 0)
            {
                // A missing step yields null rather than an exception.
                return null;
            }

            Dictionary<string, object> row = list[0];
            // skippable is true for any nonzero stored value. Integer columns are unboxed as long
            // before being narrowed to int.
            return new StoryLetterSequenceMaster((int)(long)row["character_m_id"], (int)(long)row["story_index"],(int)(long)row["sequence_index"],0L != (long)row["skippable"],(int)(long)row["jump_index"],(int)(long)row["action_m_id"]);
        }

        public static List<StoryLetterSequenceMaster> GetList(string condition = null)
        {
            string query = string.Empty;

            if (string.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_story_letter_sequence";
            }
            else
            {
                // condition must bring its own WHERE or ORDER BY, since it is placed directly
                // after the table name.
                query = string.Format("SELECT * FROM m_story_letter_sequence {0}",condition );
            }

            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            List<StoryLetterSequenceMaster> instance_list = new List<StoryLetterSequenceMaster>();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                Dictionary<string, object> row = list[i];
                instance_list.Add( new StoryLetterSequenceMaster((int)(long)row["character_m_id"], (int)(long)row["story_index"],(int)(long)row["sequence_index"],0L != (long)row["skippable"],(int)(long)row["jump_index"],(int)(long)row["action_m_id"]));
            }

            return instance_list;
        }

        public int CharacterMId { get; private set; }
        public int StoryIndex { get; private set; }
        public int SequenceIndex { get; private set; }
        public bool Skippable { get; private set; }
        public int JumpIndex { get; private set; }
        public int ActionMId { get; private set; }
    }
}
