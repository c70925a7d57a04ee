/*
 * Draws one member row in a guild member list: card, name, level, last login, veteran flag and
 * tag, plus up to three action buttons. Each ResetButtonN shows its slot, sets the label, enabled
 * and gray state, and stores the callback that gets this row's member on click. HideButton hides
 * all three slots and clears their callbacks. ResetView needs a non-null member, since it reads
 * the member's fields right after the card view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// 一覧に表示するギルドメンバー情報
	/// </summary>
	public class GuildMemberListParts : GuildMemberParts
	{
		[SerializeField] private BasicText userName;
		[SerializeField] private BasicText level;
		[SerializeField] private BasicText lastLoginedAt;
		[SerializeField] private GameObject tagVeteranRoot;
		[SerializeField] private GuildUserTagParts userTag;

		[SerializeField] private ButtonObject button1Obj;

		[SerializeField] private ButtonObject button2Obj;

		[SerializeField] private ButtonObject button3Obj;

		[Serializable]
		private class ButtonObject
		{
			public GameObject Root;
			public BasicButton Button;
			public BasicText ButtonText;
		}

		private RectTransform cachedRectTransform;

		private GuildUserInfo info;

		private Action<GuildUserInfo> onClickButton1;
		private Action<GuildUserInfo> onClickButton2;
		private Action<GuildUserInfo> onClickButton3;

		public RectTransform CachedRectTransform
		{
			// Looks the RectTransform up on first access and keeps it for later calls.
			get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
		}

		private void Awake()
		{
			// The editor wired the three buttons to OnClickButton1/2/3.
			button1Obj.Button.ClickHandler.AddListener(OnClickButton1);
			button2Obj.Button.ClickHandler.AddListener(OnClickButton2);
			button3Obj.Button.ClickHandler.AddListener(OnClickButton3);
		}

		public void OnClickButton1()
		{
			// Passes the member from the latest ResetView, so a callback set before a reset acts
			// on the new member.
			onClickButton1.SafeInvoke(info);
		}

		public void OnClickButton2()
		{
			onClickButton2.SafeInvoke(info);
		}

		public void OnClickButton3()
		{
			onClickButton3.SafeInvoke(info);
		}

		public void ResetView(GuildUserInfo info)
		{
			this.info = info;

			ResetCardView(info);

			userName.text = info.TotalName;
			level.text = info.Level.ToString();
			lastLoginedAt.text = info.LastLoginAt;

			// Overrides the UnselectedColor that ResetCardView just set, so the viewer's own row
			// shows SelectedColor. Moving this line above ResetCardView would lose that.
			cardBackground.color = info.IsMe ? SelectedColor : UnselectedColor;
			tagVeteranRoot.SetActive(info.IsVeteran);
			userTag.Setup(info.Tag);
		}

		public void ResetButton1(string dicKey, Action<GuildUserInfo> onClick, bool isEnabled = true, bool isGray = false)
		{
			button1Obj.Root.SetActive(true);
			button1Obj.ButtonText.DicKey = dicKey;
			button1Obj.Button.IsEnabled = isEnabled;
			button1Obj.Button.IsGray = isGray;
			// Overwrites any callback from an earlier call, so a reused row keeps only the latest
			// action for this slot.
			onClickButton1 = onClick;
		}

		public void ResetButton2(string dicKey, Action<GuildUserInfo> onClick, bool isEnabled = true, bool isGray = false)
		{
			button2Obj.Root.SetActive(true);
			button2Obj.ButtonText.DicKey = dicKey;
			button2Obj.Button.IsEnabled = isEnabled;
			button2Obj.Button.IsGray = isGray;
			onClickButton2 = onClick;
		}

		public void ResetButton3(string dicKey, Action<GuildUserInfo> onClick, bool isEnabled = true, bool isGray = false)
		{
			button3Obj.Root.SetActive(true);
			button3Obj.ButtonText.DicKey = dicKey;
			button3Obj.Button.IsEnabled = isEnabled;
			button3Obj.Button.IsGray = isGray;
			onClickButton3 = onClick;
		}

		public void HideButton()
		{
			// Slots stay hidden until a ResetButtonN call shows them again.
			button1Obj.Root.SetActive(false);
			button2Obj.Root.SetActive(false);
			button3Obj.Root.SetActive(false);
			onClickButton1 = null;
			onClickButton2 = null;
			onClickButton3 = null;
		}

		protected override void ResetCardView(GuildUserInfo info)
		{
			// A null member hides the card and the myself marker, and the leader badge keeps its
			// earlier state. This row uses the full card image path.
			cardParts.gameObject.SetActive(info != null);
			if (cardParts.gameObject.activeSelf)
			{
				cardParts.Setup(info.ProfileCardStatus.AssetPath, 0, info.ProfileCardStatus.Rarity,
					info.ProfileCardStatus.IsEvolution, !info.ProfileCardStatus.IsYokai);

				leaderOrSubLeaderRoot.gameObject.SetActive(info.IsLeader || info.IsSubLeader);
				if (leaderOrSubLeaderRoot.gameObject.activeSelf)
				{
					leaderOrSubLeaderRoot.color = info.IsLeader ? LeaderColor : SubLeaderColor;
					leaderOrSubLeaderText.DicKey = info.IsLeader ? "UI_TITLE_LEADER" : "UI_TITLE_SUB_LEADER";
				}
			}

			cardBackground.color = UnselectedColor;
			mySelf.SetActive(info != null && info.IsMe);
		}

	}
}
