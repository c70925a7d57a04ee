/*
 * Reads the m_shop_purchase_limit table from the "default" SQLite database into objects that pair
 * an age with its purchase limit, keyed by age. Get looks up one age and returns null when no row
 * exists. GetList returns every row that matches an optional raw SQL tail.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_shop_purchase_limitテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class ShopPurchaseLimitMaster
	{
		public int Age { get; private set; }

		public int PurchaseLimit { get; private set; }

		public ShopPurchaseLimitMaster(int age, int purchaseLimit)
		{
			Age = age;
			PurchaseLimit = purchaseLimit;
		}

		/// <summary>
		/// 指定したパラメータのインスタンスを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンス</returns>
		/// <param name="age">条件となるAge</param>
		public static ShopPurchaseLimitMaster Get(int age)
		{
			// The age is written straight into the SQL text, so Get(20) runs SELECT * FROM
			// m_shop_purchase_limit WHERE age = 20; if several rows had that age, only the first
			// would be used.
			string query = "SELECT * FROM m_shop_purchase_limit WHERE age = {0}";
			query = string.Format(query, age);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			var record = result[0];

			// Both columns are unboxed as long first, because SQLite integers arrive as boxed
			// long; in an unchecked context a stored value above int.MaxValue would wrap to a
			// negative int.
			return new ShopPurchaseLimitMaster((int)(long)record["age"], (int)(long)record["purchase_limit"] );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<ShopPurchaseLimitMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_shop_purchase_limit";
			}
			else
			{
				// The tail follows the table name directly, for example "ORDER BY age" gives
				// SELECT * FROM m_shop_purchase_limit ORDER BY age.
				query = string.Format("SELECT * FROM m_shop_purchase_limit {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			var list = new List<ShopPurchaseLimitMaster>();

			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new ShopPurchaseLimitMaster((int)(long)record["age"], (int)(long)record["purchase_limit"] ));
			}

			return list;
		}
	}
}
