/*
 * Holds the player's identity, login results and shop purchase summaries. UserId,
 * DidAgreeTermsOfUse and Secret persist together as one comma-separated PlayerPrefs record, which
 * the constructor reads and which AgreeTermsOfUse and Initialize rewrite as a whole. Everything
 * else lives only in memory and is filled by Update(LoginResponse) and the other Update overloads.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// ゲーム進行に必要なユーザー情報
	/// </summary>
	public class UserData
	{
		/// <summary>
		/// ユーザーの一意なID
		/// </summary>
		public int UserId { get; private set; }

		/// <summary>
		/// ユーザー認証時に使用するパスワード
		/// </summary>
		public string Secret { get; private set; }

		/// <summary>
		/// API通信時に使用するアクセストークン
		/// </summary>
		public string AccessToken { get; private set; }

		/// <summary>
		/// ユーザーステータス情報
		/// </summary>
		public UserStatus Status { get; private set; }

		/// <summary>
		/// ユーザー情報
		/// </summary>
		public UserProfile Profile { get; private set; }

		/// <summary>
		/// 購入情報
		/// </summary>
		/// <value>The purchase info.</value>
		public UserPurchasedInfo PurchaseInfo { get; private set; }

		/// <summary>
		/// 購入期間情報
		/// </summary>
		public Dictionary<int, UserShopItemSummary> ShopItemSummaries { get; private set; }

		/// <summary>
		/// 魔石系購入情報
		/// </summary>
		public Dictionary<int, UserShopMoneySummary> ShopMoneySummaries { get; private set; }
		
		/// <summary>
		/// トーク、ギルド一覧を最後に見た時刻
		/// </summary>
		public long TagLastReadAt { get; private set; }

		/// <summary>
		/// ブロックしているユーザ一覧
		/// </summary>
		public List<int> BlockUserIds { get; private set; }

		/// <summary>
		/// 利用規約に同意しているかどうか
		/// </summary>
		public bool DidAgreeTermsOfUse { get; private set; }

		/// <summary>
		/// チュートリアルの完了
		/// </summary>
		public bool IsEndTutorial { get; private set; }

		/// <summary>
		/// ユーザー登録が完了しているか
		/// </summary>
		public bool IsCreated
		{
			// Only a positive id counts, so the -1 default and 0 both read as not created.
			get { return 0 < UserId; }
		}

		/// <summary>
		/// ログイン済みかどうか
		/// </summary>
		public bool IsLogined { get; private set; }

		public UserData()
		{
			// ユーザーIDに-1を用意しておくことで、ユーザー認証情報がまだ登録されていないかを判定する
			var data = PlayerPrefs.GetString(PlayerPrefsKeys.UserDataInfo, "-1,False,").Split(',');
			UserId = int.Parse(data[0]);
			DidAgreeTermsOfUse = bool.Parse(data[1]);
			int startIndex = 2;
			// Everything after the second comma is the secret, rejoined so that commas inside it
			// survive: "12,True,ab,cd" gives the secret "ab,cd".
			Secret = string.Join(",", data, startIndex, data.Length - startIndex);
			// IsLogined and IsEndTutorial are not saved, so each new instance starts logged out
			// until Update(LoginResponse) runs.
			IsLogined = false;

			ShopItemSummaries = new Dictionary<int, UserShopItemSummary>();
			ShopMoneySummaries = new Dictionary<int, UserShopMoneySummary>();
		}

		/// <summary>
		/// 利用規約への同意設定をする
		/// </summary>
		public void AgreeTermsOfUse()
		{
			DidAgreeTermsOfUse = true;
			// A bool is written as "True" or "False", the form that bool.Parse reads back in the
			// constructor.
			PlayerPrefs.SetString(PlayerPrefsKeys.UserDataInfo, UserId + "," + DidAgreeTermsOfUse + "," + Secret);
			PlayerPrefs.Save();
		}

		public void Initialize(int userId, string secret)
		{
			UserId = userId;
			Secret = secret;
			// Keeps the saved agreement flag while replacing the id and secret in the same record
			// layout.
			PlayerPrefs.SetString(PlayerPrefsKeys.UserDataInfo, userId + "," + DidAgreeTermsOfUse + "," + secret);
			PlayerPrefs.Save();
		}

		public void Update(LoginResponse response)
		{
			IsLogined = true;
			IsEndTutorial = response.IsEndTutorial;
			Status = response.UserStatus;
			Profile = response.UserProfile;
			AccessToken = response.AccessToken;
			// Summaries are merged by product id rather than replaced, so entries from earlier
			// calls that the response lacks remain.
			response.ShopItemSummaries.ForEach(summary => Update(summary));
			Update(response.ShopMoneySummaries);
		}

		public void Update(UserStatus status)
		{
			Status = status;
		}

		public void Update(UserPurchasedInfo purchaseInfo)
		{
			PurchaseInfo = purchaseInfo;
		}
		
		/// <summary>
		/// ユーザショップ購入情報
		/// </summary>
		public void Update(UserShopItemSummary updatedSummary)
		{
			// Keyed by ShopItemProductMId; a repeated id overwrites the stored summary.
			if (ShopItemSummaries.ContainsKey(updatedSummary.ShopItemProductMId))
			{
				ShopItemSummaries[updatedSummary.ShopItemProductMId] = updatedSummary;
			}
			else
			{
				ShopItemSummaries.Add(updatedSummary.ShopItemProductMId, updatedSummary);
			}
		}
		
		/// <summary>
		/// 魔石購入情報
		/// </summary>
		public void Update(UserShopMoneySummary updatedSummary)
		{
			if (ShopMoneySummaries.ContainsKey(updatedSummary.ShopMoneyProductMId))
			{
				ShopMoneySummaries[updatedSummary.ShopMoneyProductMId] = updatedSummary;
			}
			else
			{
				ShopMoneySummaries.Add(updatedSummary.ShopMoneyProductMId, updatedSummary);
			}
		}
		
		/// <summary>
		/// 魔石購入情報
		/// </summary>
		public void Update(UserShopMoneySummary[] updatedSummaries)
		{
			foreach (UserShopMoneySummary summary in updatedSummaries)
			{
				Update(summary);
			}
		}

		/// <summary>
		/// ブロックユーザ一覧取得
		/// </summary>
		public void UpdateBlockUserIds(int[] blockUserIds)
		{
			// BlockUserIds stays null until this method first runs.
			this.BlockUserIds = blockUserIds.ToList();
		}

		public void UpdateName(string userName, string storyFirstName, string storyLastName)
		{
			// Edits the Profile object in place, so Update(LoginResponse) must have set Profile
			// first.
			Profile.Name = userName;
			Profile.StoryFirstName = storyFirstName;
			Profile.StoryLastName = storyLastName;
		}

		/// <summary>
		/// チュートリアルの完了
		/// </summary>
		public void EndTutorial()
		{
			IsEndTutorial = true;
		}
		
		/// <summary>
		/// チャット・ギルド一覧を最後に各画面を見た時刻
		/// </summary>
		public void UpdateTagLastReadAt(long lastReadAt)
		{
			// Any value is stored, including an earlier time.
			TagLastReadAt = lastReadAt;
		}
	}
}
