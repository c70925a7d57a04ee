/*
 * Loads rows of the m_story_event_chapter table from the "default" SQLite database into objects
 * keyed by event kind and event id. Each object also carries a localizable name key, a sort id, an
 * asset path and a start value. Get looks up one kind and id pair and returns null when it is
 * absent. GetList converts every row chosen by an optional raw SQL tail.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_story_event_chapterテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class StoryEventChapterMaster
	{
		public EventKind EventKind { get; private set; }

		public int EventId { get; private set; }

		public string name { get; private set; }

		/// <summary>
		/// Name localizes the stored name key each time it is read.
		/// </summary>
		public string Name { get { return Localizer.Localize(name); } }

		public int SortId { get; private set; }

		public string EventAssetPath { get; private set; }

		/// <summary>
		/// StartAt keeps the full 64-bit column value; unlike the other integer columns, it is not
		/// narrowed to int.
		/// </summary>
		public long StartAt { get; private set; }

		public StoryEventChapterMaster(EventKind eventKind, int eventId, string name, int sortId, string eventAssetPath, long startAt)
		{
			this.EventKind = eventKind;
			EventId = eventId;
			this.name = name;
			SortId = sortId;
			EventAssetPath = eventAssetPath;
			StartAt = startAt;
		}

		/// <summary>
		/// 指定したパラメータのインスタンスを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンス</returns>
		/// <param name="eventKind">条件となるEventKind</param>
		/// <param name="eventId">条件となるEventId</param>
		public static StoryEventChapterMaster Get(EventKind eventKind, int eventId)
		{
			string query = "SELECT * FROM m_story_event_chapter WHERE event_kind = {0} AND event_id = {1}";
			// eventKind is cast to int before formatting, because formatting an enum writes its
			// member name; with the cast, an enum whose value is 2 puts event_kind = 2 into the
			// query.
			query = string.Format(query, (int)eventKind, eventId);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			var record = result[0];

			// event_kind is unboxed as long, narrowed to int and then cast to EventKind, which
			// reverses the conversion used to build the query.
			return new StoryEventChapterMaster((EventKind)(int)(long)record["event_kind"], (int)(long)record["event_id"], (string)record["name"], (int)(long)record["sort_id"], (string)record["event_asset_path"], (long)record["start_at"] );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<StoryEventChapterMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_story_event_chapter";
			}
			else
			{
				// The tail is placed right after the table name, so "ORDER BY sort_id" gives
				// SELECT * FROM m_story_event_chapter ORDER BY sort_id.
				query = string.Format("SELECT * FROM m_story_event_chapter {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			var list = new List<StoryEventChapterMaster>();

			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new StoryEventChapterMaster((EventKind)(int)(long)record["event_kind"], (int)(long)record["event_id"], (string)record["name"], (int)(long)record["sort_id"], (string)record["event_asset_path"], (long)record["start_at"] ));
			}

			return list;
		}
	}
}
