/*
 * Maps rows of the m_stamp table in the "default" SQLite database to objects that hold a sort
 * order, a localizable name key and five optional character id slots. Get returns the first row
 * for an id, or null. GetList converts every row chosen by an optional raw SQL tail. Both share
 * one column-to-constructor mapping, so the two calls must be kept in step with each other and
 * with the constructor.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_stampテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class StampMaster
	{
		public int Id { get; private set; }

		public int OrderIndex { get; private set; }

		public string name { get; private set; }

		/// <summary>
		/// Name localizes the stored name key on every read; name keeps the raw key.
		/// </summary>
		public string Name { get { return Localizer.Localize(name); } }

		/// <summary>
		/// Slots 1 to 5 are nullable, so an empty slot is null rather than zero.
		/// </summary>
		public int? CharacterMId1 { get; private set; }

		public int? CharacterMId2 { get; private set; }

		public int? CharacterMId3 { get; private set; }

		public int? CharacterMId4 { get; private set; }

		public int? CharacterMId5 { get; private set; }

		public StampMaster(int id, int orderIndex, string name, int? characterMId1, int? characterMId2, int? characterMId3, int? characterMId4, int? characterMId5)
		{
			Id = id;
			OrderIndex = orderIndex;
			this.name = name;
			CharacterMId1 = characterMId1;
			CharacterMId2 = characterMId2;
			CharacterMId3 = characterMId3;
			CharacterMId4 = characterMId4;
			CharacterMId5 = characterMId5;
		}

		/// <summary>
		/// 指定したパラメータのインスタンスを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンス</returns>
		/// <param name="id">条件となるId</param>
		public static StampMaster Get(int id)
		{
			string query = "SELECT * FROM m_stamp WHERE id = {0}";
			query = string.Format(query, id);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			var record = result[0];

			// The character ids go through (int?)(long?) so that a null column stays null; a
			// non-null value is unboxed as long and then narrowed to int.
			return new StampMaster((int)(long)record["id"], (int)(long)record["order_index"], (string)record["name"], (int?)((long?)(record["character_m_id1"])), (int?)((long?)(record["character_m_id2"])), (int?)((long?)(record["character_m_id3"])), (int?)((long?)(record["character_m_id4"])), (int?)((long?)(record["character_m_id5"])) );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<StampMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_stamp";
			}
			else
			{
				query = string.Format("SELECT * FROM m_stamp {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			var list = new List<StampMaster>();

			// count is captured once before the loop, and rows are appended in the order
			// ExecuteQuery returns them.
			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new StampMaster((int)(long)record["id"], (int)(long)record["order_index"], (string)record["name"], (int?)((long?)(record["character_m_id1"])), (int?)((long?)(record["character_m_id2"])), (int?)((long?)(record["character_m_id3"])), (int?)((long?)(record["character_m_id4"])), (int?)((long?)(record["character_m_id5"])) ));
			}

			return list;
		}
	}
}
