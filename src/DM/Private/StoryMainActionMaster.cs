/*
 * Reads m_story_main_action rows from the "default" SQLite database into immutable objects keyed
 * by id, turn and number. Each object holds an action type and six string parameters. Get fetches
 * one key and returns the first matching row or null, and GetList returns every row or those
 * matched by a raw clause. The row-to-object mapping is repeated in both methods.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class StoryMainActionMaster
    {
        public StoryMainActionMaster(int id,int turn,int number,StoryActionType actionType,string param1,string param2,string param3,string param4,string param5,string param6)
		{
            Id = id;
            Turn = turn;
            Number = number;
            ActionType = actionType;
            Param1 = param1;
            Param2 = param2;
            Param3 = param3;
            Param4 = param4;
            Param5 = param5;
            Param6 = param6;
		}

        public static StoryMainActionMaster Get(int id, int turn, int number )
        {
            // Each of the three key columns must equal its argument for a row to match.
            string query = "SELECT * FROM m_story_main_action WHERE id = {0} AND turn = {1} AND number = {2}";
            query = string.Format(query,id, turn, number );
            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            if (list.Count == 0)
            {
                // Null signals that no action row exists for that key, so callers must check
                // before use.
                return null;
            }

            Dictionary<string, object> row = list[0];
            // action_type is unboxed as long, narrowed and cast to StoryActionType without a range
            // check. The param columns are cast to string, so a non-string value throws
            // InvalidCastException.
            return new StoryMainActionMaster((int)(long)row["id"], (int)(long)row["turn"],(int)(long)row["number"],(StoryActionType)(int)(long)row["action_type"],(string)row["param1"],(string)row["param2"],(string)row["param3"],(string)row["param4"],(string)row["param5"],(string)row["param6"]);
        }

        public static List<StoryMainActionMaster> GetList(string condition = null)
        {
            string query = string.Empty;

            if (string.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_story_main_action";
            }
            else
            {
                // condition is inserted after the table name unchanged, e.g. "WHERE id = 7 ORDER
                // BY turn, number".
                query = string.Format("SELECT * FROM m_story_main_action {0}",condition );
            }

            List<Dictionary<string, object>> list = SqliteDB.Get("default").ExecuteQuery(query);

            List<StoryMainActionMaster> instance_list = new List<StoryMainActionMaster>();
            // The output keeps the order in which the rows came back from the query.
            for (int i = 0, max = list.Count; i < max; i++)
            {
                Dictionary<string, object> row = list[i];
                instance_list.Add( new StoryMainActionMaster((int)(long)row["id"], (int)(long)row["turn"],(int)(long)row["number"],(StoryActionType)(int)(long)row["action_type"],(string)row["param1"],(string)row["param2"],(string)row["param3"],(string)row["param4"],(string)row["param5"],(string)row["param6"]));
            }

            return instance_list;
        }

        public int Id { get; private set; }
        public int Turn { get; private set; }
        public int Number { get; private set; }
        public StoryActionType ActionType { get; private set; }
        public string Param1 { get; private set; }
        public string Param2 { get; private set; }
        public string Param3 { get; private set; }
        public string Param4 { get; private set; }
        public string Param5 { get; private set; }
        public string Param6 { get; private set; }
    }
}
