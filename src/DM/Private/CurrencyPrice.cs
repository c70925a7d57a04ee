/*
 * Pairs a store product id with its price, both kept as strings, for use in ApplePurchaseRequest's
 * price array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class CurrencyPrice : ApiParamBase
    {
        public CurrencyPrice(string store_product_id, string price)
        {
            n = true;
            this.store_product_id = store_product_id;
            this.price = price;
        }

        [SerializeField] private string store_product_id;

        /// <summary>
        /// The price stays as text; nothing in this class parses or validates it.
        /// </summary>
        [SerializeField] private string price;


        public string StoreProductId
        {
            get => store_product_id;
            set => store_product_id = value;
        }

        public string Price
        {
            get => price;
            set => price = value;
        }
    }
}
