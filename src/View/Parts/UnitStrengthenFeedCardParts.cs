/*
 * One feed slot on the strengthen screen. It shows the chosen card's thumbnail, rarity marks, a
 * student or yokai frame and an evolution icon, or just the frame when no card is set. Initialize
 * also restores the thumbnail scale and alpha that SetStrengthenAnimation changes, and it fetches
 * the CanvasGroup that the animation uses, so it must run before the animation. A tap forwards to
 * the parent content part's OnClickFeedCard, and a long tap shows the card's status popup.
 */
namespace Product.View.Parts
{
	using Product.DM;
	using Product.View.Model;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ユニット強化で表示する素材カードのUI
	/// </summary>
	public class UnitStrengthenFeedCardParts : MonoBehaviour
	{
		[SerializeField]
		private Product.UI.Component.BasicButton button;

		// The editor wired the card's button: a tap opens the feed card choice, a long tap to OnLongTap (its details).
		void Awake()
		{
			// The parent is looked up on each tap, so the slot must sit under a
			// UnitStrengthenCardFeedsContentBaseParts.
			button.ClickHandler.AddListener(() => GetComponentInParent<UnitStrengthenCardFeedsContentBaseParts>().OnClickFeedCard());
			button.LongTapHandler.AddListener(OnLongTap);
		}

		/// <summary>サムネ</summary>
		[SerializeField]
		private Image cardThumbnail;
		/// <summary>レアリティ</summary>
		[SerializeField]
		private GameObject[] rarities;
		/// <summary>フレーム</summary>
		[SerializeField]
		private GameObject[] frames;
		/// <summary>進化アイコン</summary>
		[SerializeField]
		private Image evolutionIcon;

		private UnitListInfo info;
		private CanvasGroup thumbCanvasGroup;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="isYokai">妖魔か</param>
		/// <param name="info">選択された素材カード</param>
		public void Initialize(bool isYokai, UnitListInfo info = null)
		{
			// Cached here for SetStrengthenAnimation; scale 1 and alpha 1 undo the last
			// fade-and-magnify.
			thumbCanvasGroup = cardThumbnail.GetComponent<CanvasGroup>();
			cardThumbnail.transform.localScale = Vector3.one;
			thumbCanvasGroup.alpha = 1;

			this.info = info;

			bool isSelected = info != null;

			// 素材が選択されている場合
			if (isSelected)
			{
				this.cardThumbnail.sprite = ResourceManager.GetSync<Sprite>(info.ThumbnailAssetPath, ScreenManager.CurrentScreen.CacheKey);
				for (int i = 0; i < rarities.Length; i++)
				{
					// Marks are lit below the rarity value, so rarity 3 shows marks 0 to 2.
					this.rarities[i].SetActive(i < info.Rarity);
				}
			}

			// フレームの設定
			this.frames[0].SetActive(!isYokai);
			// Frame 0 is for students and frame 1 for yokai.
			this.frames[1].SetActive(isYokai);
			this.cardThumbnail.gameObject.SetActive(isSelected);

			//進化の表示
			bool isExistsEvolution = isSelected && info.IsEvolution;
			this.evolutionIcon.gameObject.SetActive(isExistsEvolution);
			if (isExistsEvolution)
			{
				//読み込み中は非表示に
				var eColor = evolutionIcon.color;
				eColor.a = 0.0f;
				evolutionIcon.color = eColor;

				var evoPath = PathUtil.GetSmallEvolutionIconPath(info.Rarity, !isYokai);
				// The icon is shown at full alpha only once the sprite arrives from the Common
				// cache.
				ResourceManager.GetAsync<Sprite>(evoPath, ResourceCacheKey.Common, (res) =>
				{
					evolutionIcon.sprite = res;

					//表示
					eColor.a = 1.0f;
					evolutionIcon.color = eColor;
				});
			}
		}

		/// <summary>
		/// ロングタップ
		/// </summary>
		public void OnLongTap()
		{
			// Empty slots ignore long taps.
			if (this.info == null)
			{
				return;
			}

			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new CardStatusContent(this.info), new CardSkillListContent(this.info.Skills));
		}

		/// <summary>
		/// 強化アニメーションの設定
		/// </summary>
		/// <param name="timeline">アニメーションのタイムライン</param>
		public void SetStrengthenAnimation(GoTweenFlow timeline)
		{
			// Empty slots add nothing to the flow.
			if (this.info == null)
			{
				return;
			}

			// The fade to 0 and the scale to FeedCardScale both start at time 0 and run together
			// for 0.5 s; the group is placed at the start of the caller's flow.
			var fadeAndMagnifyFlow = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
			fadeAndMagnifyFlow.insert(0, this.thumbCanvasGroup.FadeTo(0, 0.5f, GoEaseType.Linear));
			fadeAndMagnifyFlow.insert(0, this.cardThumbnail.transform.LocalScaleTo(ViewConst.StrengthenAnimation.FeedCardScale, 0.5f, GoEaseType.Linear));

			timeline.insert(0, fadeAndMagnifyFlow);
		}
	}
}
