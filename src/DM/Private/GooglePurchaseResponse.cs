/*
 * Response for the Google purchase call, holding the updated user status, shop money summaries and
 * purchase info. Getters turn objects whose presence flag is false into null, so callers can test
 * for null instead of checking ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GooglePurchaseResponse : ApiResponseData
	{
		[SerializeField] private UserStatus updated_user_status;
		[SerializeField] private UserShopMoneySummary[] updated_shop_money_summaries;
		[SerializeField] private UserPurchasedInfo updated_purchase_info;

		public GooglePurchaseResponse(UserStatus updated_user_status, UserShopMoneySummary[] updated_shop_money_summaries,
			UserPurchasedInfo updated_purchase_info)
		{
			n = true;
			this.updated_user_status = updated_user_status;
			this.updated_shop_money_summaries = updated_shop_money_summaries;
			this.updated_purchase_info = updated_purchase_info;
		}

		#region Response

		/// <summary>更新後のユーザーステータス</summary>
		public UserStatus UpdatedUserStatus
		{
			// An object whose flag is false counts as not sent and comes back as null; the field
			// itself must not be null.
			get => updated_user_status.ThisIsNotNull ? updated_user_status : null;
			set => updated_user_status = value;
		}

		/// <summary>更新後の購入ログサマリ情報</summary>
		public UserShopMoneySummary[] UpdatedShopMoneySummaries
		{
			get
			{
				// Nulls absent entries in place, e.g. [present, absent] becomes [present, null] in
				// the stored array.
				for (var i = 0; i < updated_shop_money_summaries.Length; i++)
				{
					if (updated_shop_money_summaries[i] == null || !updated_shop_money_summaries[i].ThisIsNotNull)
						updated_shop_money_summaries[i] = null;
				}

				return updated_shop_money_summaries;
			}
			set => updated_shop_money_summaries = value;
		}

		/// <summary>更新後の課金情報（購入が成功した場合のみ含む）</summary>
		public UserPurchasedInfo UpdatedPurchaseInfo
		{
			get => updated_purchase_info.ThisIsNotNull ? updated_purchase_info : null;
			set => updated_purchase_info = value;
		}

		#endregion
	}
}
