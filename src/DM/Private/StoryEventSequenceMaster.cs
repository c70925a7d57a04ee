/*
 * Maps m_story_event_sequence rows from the "default" SQLite database to immutable objects keyed
 * by event kind, event id, story index and sequence index. Get returns the first row for one full
 * key, or null. GetList returns all rows or those selected by a raw SQL clause, building each
 * object with the same column mapping.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class StoryEventSequenceMaster
    {
        public StoryEventSequenceMaster(EventKind eventKind,int eventId,int storyIndex,int sequenceIndex,bool skippable,int jumpIndex,int actionMId)
		{
            EventKind = eventKind;
            EventId = eventId;
            StoryIndex = storyIndex;
            SequenceIndex = sequenceIndex;
            Skippable = skippable;
            JumpIndex = jumpIndex;
            ActionMId = actionMId;
		}

        public static StoryEventSequenceMaster Get(EventKind eventKind,int eventId, int storyIndex, int sequenceIndex )
        {
            string query = "SELECT * FROM m_story_event_sequence WHERE event_kind = {0} AND event_id = {1} AND story_index = {2} AND sequence_index = {3}";
            // The arguments are passed as an explicit object array, which string.Format treats the
            // same as separate arguments. eventKind is cast to int so it prints as a number rather
            // than a member name.
            query = string.Format(query, new object[]{(int)eventKind,eventId, storyIndex, sequenceIndex});
            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            // Returns null when no sequence step exists for that key. If more than one row
            // matches, only the first is kept.
            if (list.Count == 0)
            {
                return null;
            }

            Dictionary<string, object> row = list[0];
            // The skippable column is read as a number and any nonzero value counts as true. So 1
            // or 2 both give true, and only 0 gives false.
            return new StoryEventSequenceMaster((EventKind)(int)(long)row["event_kind"], (int)(long)row["event_id"],(int)(long)row["story_index"],(int)(long)row["sequence_index"],0L != (long)row["skippable"],(int)(long)row["jump_index"],(int)(long)row["action_m_id"]);
        }

        public static List<StoryEventSequenceMaster> GetList(string condition = null)
        {
            string query = string.Empty;

            if (string.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_story_event_sequence";
            }
            else
            {
                // condition follows the table name verbatim and needs its own WHERE or ORDER BY,
                // e.g. "WHERE story_index = 1 ORDER BY sequence_index".
                query = string.Format("SELECT * FROM m_story_event_sequence {0}",condition );
            }

            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            List<StoryEventSequenceMaster> instance_list = new List<StoryEventSequenceMaster>();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                Dictionary<string, object> row = list[i];
                instance_list.Add( new StoryEventSequenceMaster((EventKind)(int)(long)row["event_kind"], (int)(long)row["event_id"],(int)(long)row["story_index"],(int)(long)row["sequence_index"],0L != (long)row["skippable"],(int)(long)row["jump_index"],(int)(long)row["action_m_id"]));
            }

            return instance_list;
        }

        public EventKind EventKind { get; private set; }
        public int EventId { get; private set; }
        public int StoryIndex { get; private set; }
        public int SequenceIndex { get; private set; }
        public bool Skippable { get; private set; }
        public int JumpIndex { get; private set; }
        public int ActionMId { get; private set; }
    }
}
