/*
 * Reads the m_story_character_action table from the "default" SQLite database into objects that
 * each describe one action step. A step has an id, a turn, a number within that turn, an action
 * type and six string parameters. Get identifies a row by the three-part key of id, turn and
 * number, and returns null when it is absent. GetList converts every row chosen by an optional raw
 * SQL tail.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_story_character_actionテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class StoryCharacterActionMaster
	{
		public int Id { get; private set; }

		public int Turn { get; private set; }

		public int Number { get; private set; }

		/// <summary>
		/// ActionType is cast from a stored integer, and any int is accepted even if no enum member
		/// has that value.
		/// </summary>
		public StoryActionType ActionType { get; private set; }

		/// <summary>
		/// Param1 to Param6 hold the stored text unparsed and unlocalized.
		/// </summary>
		public string Param1 { get; private set; }

		public string Param2 { get; private set; }

		public string Param3 { get; private set; }

		public string Param4 { get; private set; }

		public string Param5 { get; private set; }

		public string Param6 { get; private set; }

		public StoryCharacterActionMaster(int id, int turn, int number, StoryActionType actionType, string param1, string param2, string param3, string param4, string param5, string param6)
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
		public static StoryCharacterActionMaster Get(int id, int turn, int number)
		{
			// All three key parts must match: Get(5, 2, 1) runs SELECT * FROM
			// m_story_character_action WHERE id = 5 AND turn = 2 AND number = 1.
			string query = "SELECT * FROM m_story_character_action WHERE id = {0} AND turn = {1} AND number = {2}";
			query = string.Format(query, id, turn, number);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			var record = result[0];

			// Each integer column is unboxed as long before narrowing, and action_type takes one
			// more cast into the enum.
			return new StoryCharacterActionMaster((int)(long)record["id"], (int)(long)record["turn"], (int)(long)record["number"], (StoryActionType)(int)(long)record["action_type"], (string)record["param1"], (string)record["param2"], (string)record["param3"], (string)record["param4"], (string)record["param5"], (string)record["param6"] );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<StoryCharacterActionMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_story_character_action";
			}
			else
			{
				// To load every action of one id in play order, a caller can pass a tail such as
				// "WHERE id = 5 ORDER BY turn, number"; without ORDER BY, no order is imposed
				// here.
				query = string.Format("SELECT * FROM m_story_character_action {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			var list = new List<StoryCharacterActionMaster>();

			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new StoryCharacterActionMaster((int)(long)record["id"], (int)(long)record["turn"], (int)(long)record["number"], (StoryActionType)(int)(long)record["action_type"], (string)record["param1"], (string)record["param2"], (string)record["param3"], (string)record["param4"], (string)record["param5"], (string)record["param6"] ));
			}

			return list;
		}
	}
}
