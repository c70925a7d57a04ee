/*
 * Fills one row of the item-collect event reward list from an ItemCollectEventRewardInfo. It sets
 * the reward's thumbnail, amount, name, the icon and count of the item that reward needs, and a
 * marker for rewards already gained.
 */
namespace Product.View.Parts {
	using Product.UI.Component;
	using Product.View.Model;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// クエスト選択|イベントクエスト|イベントアイテム獲得|報酬リストのアイテムパーツ
	/// </summary>
	public class QuestSelectEventRewardItemParts : MonoBehaviour {
		[SerializeField] private Image thumbnail;
		[SerializeField] private BasicText amountText;
		[SerializeField] private BasicText itemName;
		[SerializeField] private Image requireItemThumb;
		[SerializeField] private BasicText requireAmount;
		[SerializeField] private GameObject isClearedIcon;

		public void ResetView(ItemCollectEventRewardInfo reward)
		{
			// The reward thumbnail loads asynchronously under the current screen's cache key, so
			// the sprite is assigned in the callback after ResetView has returned.
			ResourceManager.GetAsync<Sprite>(
				reward.ThumbnailAssetPath,
				ScreenManager.CurrentScreen.CacheKey,
				sprite => { thumbnail.sprite = sprite; });
			amountText.text = reward.AmountText;
			amountText.gameObject.SetActive(reward.IsNeedShowAmount);
			itemName.text = reward.Name;
			// Unlike the thumbnail, the required-item icon is read synchronously, so it is in
			// place before ResetView returns.
			requireItemThumb.sprite = ResourceManager.GetSync<Sprite>(
				reward.RequireItemThumbnailAssetPath,
				ScreenManager.CurrentScreen.CacheKey);
			requireAmount.text = reward.RequireAmountText;
			isClearedIcon.SetActive(reward.IsGained);
		}
	}
}
