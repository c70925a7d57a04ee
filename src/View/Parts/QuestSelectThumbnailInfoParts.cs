/*
 * Shows one card in the event's slayer list: the card thumbnail, card name and a rate line taken
 * from an ItemCollectEventSlayerInfo. When a thumbnail button is assigned, a long tap on it opens
 * a popup with the card's status and skill list, plus a close button.
 */
namespace Product.View.Parts {
	using Product.UI.Component;
	using Product.View.Model;
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>
	/// クエスト選択|カードサムネイル情報パーツ
	/// </summary>
	public class QuestSelectThumbnailInfoParts : MonoBehaviour {
		[SerializeField] private CardThumbnailParts parts;
		[SerializeField] private BasicButton thumbButton;
		[SerializeField] private BasicText cardNameText;
		[SerializeField] private BasicText subInfoText;

		private RectTransform cachedRectTransform;

		/// <summary>
		/// Caches the RectTransform on first access. The result is null if the transform is not a
		/// RectTransform.
		/// </summary>
		public RectTransform CachedRectTransform {
			get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
		}

		public void Initialize(ItemCollectEventSlayerInfo info) {
			if(thumbButton != null) {
				thumbButton.IsEnabled = true;
				// Old long-tap listeners are removed before the new one is added, so calling
				// Initialize again on a reused object leaves only the current card's popup.
				thumbButton.LongTapHandler.RemoveAllListeners();
				thumbButton.LongTapHandler.AddListener(() => {
					PopupBaseParts.Create(
						ScreenRoot.Popup,
						CommonPopupAttr.ShowCloseButton,
						new CardStatusContent(info.Status),
						new CardSkillListContent(info.Status.Skills));
				});
			}
			cardNameText.text = info.Status.Name;
			// The thumbnail is set up from the card asset path and the status's rarity, evolution
			// flag and negated IsYokai flag.
			parts.Setup(info.AssetPath, 0, info.Status.Rarity, info.Status.IsEvolution, !info.Status.IsYokai);
			subInfoText.text = info.RateText;
		}
	}
}
