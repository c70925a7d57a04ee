/*
 * Holds the purchase figures returned in ApplePurchaseResponse: a last-purchase value as a long
 * and a monthly total as an int.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class UserPurchasedInfo : ApiParamBase
    {
        public UserPurchasedInfo(long last_purchased_at, int total_purchased_amount_at_month)
        {
            n = true;
            this.last_purchased_at = last_purchased_at;
            this.total_purchased_amount_at_month = total_purchased_amount_at_month;
        }

        /// <summary>
        /// The class does not define a unit for last_purchased_at; the value is stored and returned
        /// as it is.
        /// </summary>
        [SerializeField] private long last_purchased_at;

        /// <summary>
        /// The monthly total is an int set directly; nothing here adds to it or resets it.
        /// </summary>
        [SerializeField] private int total_purchased_amount_at_month;


        public long LastPurchasedAt
        {
            get => last_purchased_at;
            set => last_purchased_at = value;
        }

        public int TotalPurchasedAmountAtMonth
        {
            get => total_purchased_amount_at_month;
            set => total_purchased_amount_at_month = value;
        }
    }
}
