/*
 * Draws one member card in the guild carousel and passes a tap to the click callback with its
 * member. It marks itself selected when the shared selection index equals the index given to
 * ResetView.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// カルーセルに表示するギルドメンバー情報。クリックしたら情報を開いてほしいので部品化
	/// </summary>
	public class GuildMemberCarouselParts : GuildMemberParts, UnityEngine.EventSystems.IPointerClickHandler
	{
		[SerializeField] private CanvasGroup cachedCanvasGroup;

		[SerializeField] private GameObject selectedArrow;

		private GuildUserInfo info;

		private Action<GuildUserInfo> clickAction;

		/// <summary>個別に用意してもらったCanvasGroupに変更 </summary>
		public CanvasGroup CachedCanvasGroup
		{
			get { return cachedCanvasGroup; }
		}

		/// <summary>The editor wired a tap on the cell to OnClick.</summary>
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnClick(); }

		public void OnClick()
		{
			clickAction.SafeInvoke(info);
		}

		public void ResetView(int index, GuildUserInfo info, Action<GuildUserInfo> clickAction)
		{
			this.index = index;
			this.info = info;
			this.clickAction = clickAction;

			ResetCardView(info);
		}

		private int index;

		public void SetActive(int index)
		{
			// A cell reset with index 2 shows the arrow and SelectedColor only when 2 is passed.
			// Any other value hides the arrow and uses UnselectedColor.
			selectedArrow.SetActive(this.index == index);
			cardBackground.color = this.index == index ? SelectedColor : UnselectedColor;
		}

		protected override void ResetCardView(GuildUserInfo info)
		{
			// A null member hides the card and the myself marker, and the leader badge is only
			// updated when a member is present. This card uses the strip image path, while the
			// list row uses the full path.
			cardParts.gameObject.SetActive(info != null);
			if (cardParts.gameObject.activeSelf)
			{
				cardParts.Setup(info.ProfileCardStatus.StripAssetPath, 0, info.ProfileCardStatus.Rarity,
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
