/*
 * Summarises one shop money product for the user: the product id, how many were bought and a
 * last-bought value. It arrives as an element of ApplePurchaseResponse's summary array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class UserShopMoneySummary : ApiParamBase
    {
        public UserShopMoneySummary(int shop_money_product_m_id, int bought_amount, long last_bought_at)
        {
            n = true;
            this.shop_money_product_m_id = shop_money_product_m_id;
            this.bought_amount = bought_amount;
            this.last_bought_at = last_bought_at;
        }

        [SerializeField] private int shop_money_product_m_id;

        /// <summary>
        /// bought_amount is an int stored as given and never computed here.
        /// </summary>
        [SerializeField] private int bought_amount;

        /// <summary>
        /// An element may come back null from that array getter when its ThisIsNotNull is false, so
        /// readers check each element for null before using these fields.
        /// </summary>
        [SerializeField] private long last_bought_at;


        public int ShopMoneyProductMId
        {
            get => shop_money_product_m_id;
            set => shop_money_product_m_id = value;
        }

        public int BoughtAmount
        {
            get => bought_amount;
            set => bought_amount = value;
        }

        public long LastBoughtAt
        {
            get => last_bought_at;
            set => last_bought_at = value;
        }
    }
}
