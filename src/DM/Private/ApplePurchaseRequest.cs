/*
 * Packages an authenticated purchase call for the path shop_money/apple_purchase: a receipt id,
 * the receipt text, per-product prices and a developer payload. The constructor fills every field,
 * and the setters can replace any of them later. Only the CurrencyPrices getter does any work: it
 * removes unusable price entries before returning the array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class ApplePurchaseRequest : ApiRequestData
    {
        /// <summary>
        /// The price array is kept by reference, not copied, so a later CurrencyPrices read can
        /// write nulls into the caller's own array.
        /// </summary>
        public ApplePurchaseRequest(string receipt_id, string receipt, CurrencyPrice[] currency_prices,
            string developer_payload)
        {
            n = true;
            this.receipt_id = receipt_id;
            this.receipt = receipt;
            this.currency_prices = currency_prices;
            this.developer_payload = developer_payload;
        }

        public override string Path => "shop_money/apple_purchase";

        /// <summary>
        /// Every request type shown alongside this one also returns true here.
        /// </summary>
        public override bool IsRequireAuth => true;

        /// <summary>
        /// Unity serializes private fields marked SerializeField under their field names, so these
        /// snake_case names are the serialized keys and renaming one changes the data.
        /// </summary>
        [SerializeField] private string receipt_id;

        [SerializeField] private string receipt;

        [SerializeField] private CurrencyPrice[] currency_prices;

        [SerializeField] private string developer_payload;


        public string ReceiptId
        {
            get => receipt_id;
            set => receipt_id = value;
        }

        public string Receipt
        {
            get => receipt;
            set => receipt = value;
        }

        public CurrencyPrice[] CurrencyPrices
        {
            get
            {
                // Edits the stored array in place: any slot that is null or whose ThisIsNotNull is
                // false becomes null. For example, [a, b, c] where b reports false comes back as
                // the same array, [a, null, c], with its length unchanged.
                for (int i = 0; i < currency_prices.Length; i++)
                {
                    if (currency_prices[i] == null || !currency_prices[i].ThisIsNotNull)
                    {
                        currency_prices[i] = null;
                    }
                }

                return currency_prices;
            }

            set => currency_prices = value;
        }

        public string DeveloperPayload
        {
            get => developer_payload;
            set => developer_payload = value;
        }
    }
}
