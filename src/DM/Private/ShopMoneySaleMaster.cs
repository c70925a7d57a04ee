/*
 * Maps rows of the m_shop_money_sale table in the "default" SQLite database to immutable objects.
 * Get formats an id into a query and turns the first matching row into an instance, or returns
 * null when nothing matches. GetList runs the table query with an optional raw SQL tail and
 * converts every row. Both paths unbox each column with the same casts, in the constructor's
 * argument order, so a change to a column must be made in the constructor and in both calls
 * together.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_shop_money_saleテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class ShopMoneySaleMaster
	{
		public int Id { get; private set; }

		public ShopSaleType SaleType { get; private set; }

		public string homeBadge { get; private set; }

		/// <summary>
		/// Passes the raw key held in homeBadge through Localizer.Localize on every read; the
		/// result is not cached here.
		/// </summary>
		public string HomeBadge { get { return Localizer.Localize(homeBadge); } }

		public string shopListBadge { get; private set; }

		public string ShopListBadge { get { return Localizer.Localize(shopListBadge); } }

		public string SaleParam { get; private set; }

		public ShopMoneySaleMaster(int id, ShopSaleType saleType, string homeBadge, string shopListBadge, string saleParam)
		{
			Id = id;
			SaleType = saleType;
			this.homeBadge = homeBadge;
			this.shopListBadge = shopListBadge;
			SaleParam = saleParam;
		}

		/// <summary>
		/// 指定したパラメータのインスタンスを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンス</returns>
		/// <param name="id">条件となるId</param>
		public static ShopMoneySaleMaster Get(int id)
		{
			string query = "SELECT * FROM m_shop_money_sale WHERE id = {0}";
			query = string.Format(query, id);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			// Only the first row is read, so if several rows shared an id the others would be
			// ignored.
			var record = result[0];

			// SQLite integers come back boxed as long, and a boxed long can only be unboxed to
			// long, hence the (int)(long) chain before the enum cast; the enum cast accepts any
			// int, whether or not it names a defined member.
			return new ShopMoneySaleMaster((int)(long)record["id"], (ShopSaleType)(int)(long)record["sale_type"], (string)record["home_badge"], (string)record["shop_list_badge"], (string)record["sale_param"] );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<ShopMoneySaleMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			// The condition is appended verbatim after the table name, so it must carry its own
			// keyword: GetList("WHERE sale_type = 1") runs SELECT * FROM m_shop_money_sale WHERE
			// sale_type = 1, while null or empty loads the whole table.
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_shop_money_sale";
			}
			else
			{
				query = string.Format("SELECT * FROM m_shop_money_sale {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			// When the query returns no rows the method returns this empty list, not null.
			var list = new List<ShopMoneySaleMaster>();

			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new ShopMoneySaleMaster((int)(long)record["id"], (ShopSaleType)(int)(long)record["sale_type"], (string)record["home_badge"], (string)record["shop_list_badge"], (string)record["sale_param"] ));
			}

			return list;
		}
	}
}
