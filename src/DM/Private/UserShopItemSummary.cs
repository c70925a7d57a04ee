/*
 * Serializable per-product purchase log for shop items, holding the product id, amount bought and
 * last purchase time. It is returned by ShopItemBuyResponse and flagged present by its
 * constructor.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class UserShopItemSummary : ApiParamBase
	{
		[SerializeField] private int shop_item_product_m_id;
		[SerializeField] private int bought_amount;
		[SerializeField] private long last_bought_at;

		public UserShopItemSummary(int shop_item_product_m_id, int bought_amount, long last_bought_at)
		{
			n = true;
			this.shop_item_product_m_id = shop_item_product_m_id;
			this.bought_amount = bought_amount;
			this.last_bought_at = last_bought_at;
		}

		#region Properties

		/// <summary>shop_item_product_mid</summary>
		public int ShopItemProductMId
		{
			get => shop_item_product_m_id;
			set => shop_item_product_m_id = value;
		}

		/// <summary>現在の購入済み数量 （無期限商品の場合、常時０で更新が行われない）</summary>
		public int BoughtAmount
		{
			get => bought_amount;
			set => bought_amount = value;
		}

		/// <summary>最後に購入した時刻</summary>
		public long LastBoughtAt
		{
			// Kept as the raw long sent by the server, with no conversion to a date type here.
			get => last_bought_at;
			set => last_bought_at = value;
		}

		#endregion
	}
}
