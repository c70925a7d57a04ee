/*
 * Holds the result of the purchase call: the updated user status, per-product shop money summaries
 * and purchase info. The single-object getters return null when the stored object's ThisIsNotNull
 * is false. The summary getter instead sets such entries to null inside the stored array, so
 * callers check each element for null before use.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class ApplePurchaseResponse : ApiResponseData
    {
        public ApplePurchaseResponse(UserStatus updated_user_status, UserShopMoneySummary[] updated_shop_money_summaries,
            UserPurchasedInfo updated_purchase_info)
        {
            n = true;
            this.updated_user_status = updated_user_status;
            this.updated_shop_money_summaries = updated_shop_money_summaries;
            this.updated_purchase_info = updated_purchase_info;
        }

        [SerializeField] private UserStatus updated_user_status;

        [SerializeField] private UserShopMoneySummary[] updated_shop_money_summaries;

        [SerializeField] private UserPurchasedInfo updated_purchase_info;


        public UserStatus UpdatedUserStatus
        {
            // Hands back null rather than a status object that reports ThisIsNotNull false.
            get => updated_user_status.ThisIsNotNull ? updated_user_status : null;
            set => updated_user_status = value;
        }

        public UserShopMoneySummary[] UpdatedShopMoneySummaries
        {
            get
            {
                // An empty array is returned as it is. Because the cleanup writes into the field,
                // a later read sees slots that earlier reads already set to null.
                for (int i = 0; i < updated_shop_money_summaries.Length; i++)
                {
                    if (updated_shop_money_summaries[i] == null || !updated_shop_money_summaries[i].ThisIsNotNull)
                    {
                        updated_shop_money_summaries[i] = null;
                    }
                }

                return updated_shop_money_summaries;
            }

            set => updated_shop_money_summaries = value;
        }

        public UserPurchasedInfo UpdatedPurchaseInfo
        {
            // Same rule as UpdatedUserStatus: an object that reports ThisIsNotNull false is
            // replaced by null.
            get => updated_purchase_info.ThisIsNotNull ? updated_purchase_info : null;
            set => updated_purchase_info = value;
        }
    }
}
