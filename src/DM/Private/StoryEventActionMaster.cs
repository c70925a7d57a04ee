/*
 * Loads the m_story_event_action table from the "default" SQLite database into objects that each
 * record one action step: an id, a turn, a number inside that turn, an action type and six text
 * parameters. Get addresses a single row by id, turn and number together, and returns null when
 * that combination is missing. GetList converts every row that an optional raw SQL tail selects.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_story_event_actionテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class StoryEventActionMaster
	{
		public int Id { get; private set; }

		public int Turn { get; private set; }

		public int Number { get; private set; }

		/// <summary>
		/// The action type comes from an integer column and is cast without range checking, so an
		/// unknown value still produces an instance.
		/// </summary>
		public StoryActionType ActionType { get; private set; }

		/// <summary>
		/// The six Param values are kept exactly as stored, neither parsed nor localized.
		/// </summary>
		public string Param1 { get; private set; }

		public string Param2 { get; private set; }

		public string Param3 { get; private set; }

		public string Param4 { get; private set; }

		public string Param5 { get; private set; }

		public string Param6 { get; private set; }

		public StoryEventActionMaster(int id, int turn, int number, StoryActionType actionType, string param1, string param2, string param3, string param4, string param5, string param6)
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

		/// <summary>
		/// 指定したパラメータのインスタンスを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンス</returns>
		/// <param name="id">条件となるId</param>
		/// <param name="turn">条件となるTurn</param>
		/// <param name="number">条件となるNumber</param>
		public static StoryEventActionMaster Get(int id, int turn, int number)
		{
			// A row matches only when all three parts agree: Get(8, 1, 3) runs SELECT * FROM
			// m_story_event_action WHERE id = 8 AND turn = 1 AND number = 3.
			string query = "SELECT * FROM m_story_event_action WHERE id = {0} AND turn = {1} AND number = {2}";
			query = string.Format(query, id, turn, number);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			var record = result[0];

			// Integer columns are unboxed as long and then narrowed to int, because SQLite
			// integers are returned boxed as long.
			return new StoryEventActionMaster((int)(long)record["id"], (int)(long)record["turn"], (int)(long)record["number"], (StoryActionType)(int)(long)record["action_type"], (string)record["param1"], (string)record["param2"], (string)record["param3"], (string)record["param4"], (string)record["param5"], (string)record["param6"] );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<StoryEventActionMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_story_event_action";
			}
			else
			{
				// For one id's actions in sequence, pass something like "WHERE id = 8 ORDER BY
				// turn, number"; the method itself sorts nothing.
				query = string.Format("SELECT * FROM m_story_event_action {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			var list = new List<StoryEventActionMaster>();

			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new StoryEventActionMaster((int)(long)record["id"], (int)(long)record["turn"], (int)(long)record["number"], (StoryActionType)(int)(long)record["action_type"], (string)record["param1"], (string)record["param2"], (string)record["param3"], (string)record["param4"], (string)record["param5"], (string)record["param6"] ));
			}

			return list;
		}
	}
}
