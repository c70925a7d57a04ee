/*
 * Request payload for shop_money/pre_purchase, sending only the shop money product id and
 * requiring the access token.
 */
using System;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class PrePurchaseRequest : ApiRequestData
	{
		[SerializeField] private int shop_money_product_m_id;

		public PrePurchaseRequest(int shop_money_product_m_id)
		{
			// Set so the JSON built from this request carries a true presence flag.
			n = true;
			this.shop_money_product_m_id = shop_money_product_m_id;
		}

		#region RequestParam

		public override string Path => "shop_money/pre_purchase";
		public override bool IsRequireAuth => true;

		/// <summary>shop_money_product_mid</summary>
		public int ShopMoneyProductMId
		{
			get => shop_money_product_m_id;
			set => shop_money_product_m_id = value;
		}

		#endregion
	}
}
