/*
 * Request payload for shop_item/buy carrying one shop item product id; it requires the access
 * token.
 */
using System;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class ShopItemBuyRequest : ApiRequestData
	{
		[SerializeField] private int shop_item_product_m_id;

		public ShopItemBuyRequest(int shop_item_product_m_id)
		{
			// Marks the payload present for serialization.
			n = true;
			this.shop_item_product_m_id = shop_item_product_m_id;
		}

		#region RequestParam

		public override string Path => "shop_item/buy";
		public override bool IsRequireAuth => true;

		/// <summary>shop_item_product_mid</summary>
		public int ShopItemProductMId
		{
			get => shop_item_product_m_id;
			set => shop_item_product_m_id = value;
		}

		#endregion
	}
}
