/*
 * Request payload for shop_money/google_purchase, carrying the store order id, receipt, signature,
 * per-currency prices and developer payload, and requiring the access token. ApiCall serializes
 * these fields with JsonUtility into the p form field.
 */
using System;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GooglePurchaseRequest : ApiRequestData
	{
		[SerializeField] string receipt_id;
		[SerializeField] string receipt;
		[SerializeField] string signature;
		[SerializeField] CurrencyPrice[] currency_prices;
		[SerializeField] string developer_payload;

		public GooglePurchaseRequest(string receipt_id, string receipt, string signature, CurrencyPrice[] currency_prices,
			string developer_payload)
		{
			// Marks the payload as present so it can be told apart from a default-built instance.
			n = true;
			this.receipt_id = receipt_id;
			this.receipt = receipt;
			this.signature = signature;
			this.currency_prices = currency_prices;
			this.developer_payload = developer_payload;
		}

		#region RequestParam

		public override string Path => "shop_money/google_purchase";
		public override bool IsRequireAuth => true;

		/// <summary>Google側の注文番号</summary>
		public string ReceiptId
		{
			get => receipt_id;
			set => receipt_id = value;
		}

		/// <summary>購入レシート</summary>
		public string Receipt
		{
			get => receipt;
			set => receipt = value;
		}

		/// <summary>購入シグネチャ</summary>
		public string Signature
		{
			get => signature;
			set => signature = value;
		}

		/// <summary>購入情報</summary>
		public CurrencyPrice[] CurrencyPrices
		{
			get
			{
				// Replaces entries that are null or not flagged present with null inside the
				// stored array itself, so later reads and serialization see the cleared entries;
				// currency_prices must not be null when read.
				for (var i = 0; i < currency_prices.Length; i++)
				{
					if (currency_prices[i] == null || !currency_prices[i].ThisIsNotNull)
						currency_prices[i] = null;
				}

				return currency_prices;
			}
			set => currency_prices = value;
		}

		/// <summary>開発者指定ペイロード</summary>
		public string DeveloperPayload
		{
			get => developer_payload;
			set => developer_payload = value;
		}

		#endregion
	}
}
