/*
 * Converts rows of the m_stamp_event table in the "default" SQLite database into immutable
 * objects. Each object holds a sort order, a localizable name and requirement text, up to five
 * optional character ids, an event reference given as kind plus id, and three free-text
 * requirement values. Get fetches the row for one id and returns null when none matches. GetList
 * converts every row selected by an optional raw SQL tail. Both build the instance with one long
 * constructor call whose argument order must follow the parameter list, because neighbouring
 * parameters share types and a swap would still compile.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_stamp_eventテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class StampEventMaster
	{
		public int Id { get; private set; }

		public int OrderIndex { get; private set; }

		public string name { get; private set; }

		public string Name { get { return Localizer.Localize(name); } }

		public string requireDescription { get; private set; }

		/// <summary>
		/// Name and RequireDescription pass their stored keys through Localizer.Localize on each
		/// read.
		/// </summary>
		public string RequireDescription { get { return Localizer.Localize(requireDescription); } }

		/// <summary>
		/// The five character id slots are nullable, so an unused slot can hold null instead of a
		/// sentinel number.
		/// </summary>
		public int? CharacterMId1 { get; private set; }

		public int? CharacterMId2 { get; private set; }

		public int? CharacterMId3 { get; private set; }

		public int? CharacterMId4 { get; private set; }

		public int? CharacterMId5 { get; private set; }

		/// <summary>
		/// EventKind and EventId together point to an event; EventKind is read from an integer
		/// column and cast without checking that the value is a defined member.
		/// </summary>
		public EventKind EventKind { get; private set; }

		public int EventId { get; private set; }

		public string RequireVariable1 { get; private set; }

		public string RequireVariable2 { get; private set; }

		public string RequireVariable3 { get; private set; }

		public StampEventMaster(int id, int orderIndex, string name, string requireDescription, int? characterMId1, int? characterMId2, int? characterMId3, int? characterMId4, int? characterMId5, EventKind eventKind, int eventId, string requireVariable1, string requireVariable2, string requireVariable3)
		{
			Id = id;
			OrderIndex = orderIndex;
			this.name = name;
			this.requireDescription = requireDescription;
			CharacterMId1 = characterMId1;
			CharacterMId2 = characterMId2;
			CharacterMId3 = characterMId3;
			CharacterMId4 = characterMId4;
			CharacterMId5 = characterMId5;
			this.EventKind = eventKind;
			EventId = eventId;
			RequireVariable1 = requireVariable1;
			RequireVariable2 = requireVariable2;
			RequireVariable3 = requireVariable3;
		}

		/// <summary>
		/// 指定したパラメータのインスタンスを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンス</returns>
		/// <param name="id">条件となるId</param>
		public static StampEventMaster Get(int id)
		{
			string query = "SELECT * FROM m_stamp_event WHERE id = {0}";
			query = string.Format(query, id);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			var record = result[0];

			// Each character id is unboxed as long? and then narrowed to int?, so a null value
			// stays null and a stored 7 becomes 7; unboxing a boxed long straight to int? would
			// throw.
			return new StampEventMaster((int)(long)record["id"], (int)(long)record["order_index"], (string)record["name"], (string)record["require_description"], (int?)((long?)(record["character_m_id1"])), (int?)((long?)(record["character_m_id2"])), (int?)((long?)(record["character_m_id3"])), (int?)((long?)(record["character_m_id4"])), (int?)((long?)(record["character_m_id5"])), (EventKind)(int)(long)record["event_kind"], (int)(long)record["event_id"], (string)record["require_variable1"], (string)record["require_variable2"], (string)record["require_variable3"] );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<StampEventMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_stamp_event";
			}
			else
			{
				// Because the condition is inserted as-is, GetList("WHERE event_kind = 2 ORDER BY
				// order_index") returns the matching rows sorted by order_index; without ORDER BY,
				// no order is imposed here.
				query = string.Format("SELECT * FROM m_stamp_event {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			var list = new List<StampEventMaster>();

			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new StampEventMaster((int)(long)record["id"], (int)(long)record["order_index"], (string)record["name"], (string)record["require_description"], (int?)((long?)(record["character_m_id1"])), (int?)((long?)(record["character_m_id2"])), (int?)((long?)(record["character_m_id3"])), (int?)((long?)(record["character_m_id4"])), (int?)((long?)(record["character_m_id5"])), (EventKind)(int)(long)record["event_kind"], (int)(long)record["event_id"], (string)record["require_variable1"], (string)record["require_variable2"], (string)record["require_variable3"] ));
			}

			return list;
		}
	}
}
