/*
 * Loads rows of the m_stage table from the "default" SQLite database into objects that carry a
 * stage id, localizable name and description keys, and an asset path. Get returns the first row
 * for an id, or null when there is none. GetList converts every row selected by an optional raw
 * SQL tail. Both use the same column-to-constructor mapping.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_stageテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class StageMaster
	{
		public int Id { get; private set; }

		public string name { get; private set; }

		/// <summary>
		/// Name and Description localize the raw name and description keys on each access, while
		/// the lowercase properties keep the keys as stored.
		/// </summary>
		public string Name { get { return Localizer.Localize(name); } }

		public string description { get; private set; }

		public string Description { get { return Localizer.Localize(description); } }

		public string AssetPath { get; private set; }

		public StageMaster(int id, string name, string description, string assetPath)
		{
			Id = id;
			this.name = name;
			this.description = description;
			AssetPath = assetPath;
		}

		/// <summary>
		/// 指定したパラメータのインスタンスを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンス</returns>
		/// <param name="id">条件となるId</param>
		public static StageMaster Get(int id)
		{
			string query = "SELECT * FROM m_stage WHERE id = {0}";
			query = string.Format(query, id);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			var record = result[0];

			// AssetPath is stored as read and is not localized, unlike name and description.
			return new StageMaster((int)(long)record["id"], (string)record["name"], (string)record["description"], (string)record["asset_path"] );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<StageMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_stage";
			}
			else
			{
				// The condition is inserted as given, so "ORDER BY id" produces SELECT * FROM
				// m_stage ORDER BY id.
				query = string.Format("SELECT * FROM m_stage {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			var list = new List<StageMaster>();

			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new StageMaster((int)(long)record["id"], (string)record["name"], (string)record["description"], (string)record["asset_path"] ));
			}

			return list;
		}
	}
}
