/*
 * Shows one row of the quest reward list. ResetView swaps the thumbnail for an un-gained icon on
 * locked items and loads the thumbnail only for unlocked ones. It sets the name and description
 * and adds an animated bonus badge to additional rewards. Any earlier badge is disposed first, and
 * Clear disposes the current one when the row leaves the list.
 */
namespace Product.View.Parts {
	using Product.DM;
	using Product.UI.Component;
	using Product.UI.Effect;
	using Product.View.Model;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// 報酬アイテムリストアイテムパーツ
	/// </summary>
	public class QuestSelectRewardItemParts : MonoBehaviour {
		/// <summary>
		/// Badge offset relative to the row's own transform, which ResetView makes the effect's
		/// parent.
		/// </summary>
		private static readonly Vector3 AdditionalEffectPosition = new Vector3(178.5f, 53f, 0.0f);

		[SerializeField] private Image thumbnail;
		[SerializeField] private BasicText itemName;
		[SerializeField] private BasicText description;
		[SerializeField] private GameObject unGainedIcon;

		private RectTransform cachedRectTransform;
		private AnimationEffect additionalEffect;

		private const string AdditionalEffectState = "Default";

		public RectTransform CachedRectTransform {
			get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
		}

		public void ResetView(QuestRewardItemInfo item) {
			// A locked item shows the un-gained icon in place of its thumbnail and skips loading
			// the sprite altogether.
			unGainedIcon.SetActive(item.IsLock);
			thumbnail.gameObject.SetActive(!item.IsLock);
			if(!item.IsLock) {
				ResourceManager.GetAsync<Sprite>(
					item.ThumbnailAssetPath,
					ScreenManager.CurrentScreen.CacheKey,
					sprite => { thumbnail.sprite = sprite; });
			}
			itemName.text = item.Name;
			description.text = item.Description;

			// The previous badge is disposed first. A reused row that showed a bonus therefore
			// loses it when it is given a non-additional item.
			ClearEffect();
			if (item.IsAdditional) {
				additionalEffect = new AnimationEffect("anim_bonus|bonusBadge", ScreenManager.CurrentScreen.CacheKey);
				additionalEffect.Initialize(transform);
				additionalEffect.TransformSetting(AdditionalEffectPosition);
				additionalEffect.Play(AdditionalEffectState);
			}
		}

		/// <summary>
		/// Called by the reward list provider just before the row goes back to the recycle pool.
		/// </summary>
		public void Clear() {
			ClearEffect();
		}

		void ClearEffect() {
			if (additionalEffect != null) {
				additionalEffect.Dispose();
				additionalEffect = null;
			}
		}
	}
}
