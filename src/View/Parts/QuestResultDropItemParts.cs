/*
 * Fills one drop-item row on the quest result screen from a QuestResultDropItemInfo. ResetView
 * loads the thumbnail asynchronously, sets the amount label, and passes the same info to two
 * nested panels. The panels split on ExistSlayerEffect: NormalDropObject shows the name and
 * additional icon only when it is false, and SlayerEffectObject shows the name, bonus text and
 * icon only when it is true. Rows can be reset for different items, so a request counter guards
 * the late thumbnail callback.
 */
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// クエスト結果画面のドロップ表示UI
	/// </summary>
	public class QuestResultDropItemParts : MonoBehaviour
	{
		[SerializeField]
		private Image itemThumbnail = null;

		[SerializeField]
		private Product.UI.Component.BasicText amountText = null;

		[SerializeField]
		private NormalDropObject normalDropObj = null;

		[SerializeField]
		private SlayerEffectObject slayerEffectObj = null;

		/// <summary>
		/// Incremented on every ResetView. A thumbnail callback applies its sprite only if its
		/// captured id still equals this value, so a slow load for a previous item cannot overwrite
		/// the current one.
		/// </summary>
		private int thumbnailRequestId = 0;

		public void ResetView(QuestResultDropItemInfo dropItem)
		{
			// サムネイル
			int requestId = ++thumbnailRequestId;
			ResourceManager.GetAsync<Sprite>(dropItem.AssetPath, ScreenManager.CurrentScreen.CacheKey, sprite =>
			{
				// Example: ResetView for item A takes id 1, then ResetView for item B takes id 2
				// before A's sprite arrives. A's callback sees 1 != 2 and discards its sprite.
				if (requestId != thumbnailRequestId)
				{
					return;
				}
				itemThumbnail.sprite = sprite;
			});
			// 入手数
			this.amountText.text = dropItem.Amount;
			// The text is written even when the label is hidden, so the label always holds the
			// current item's amount.
			this.amountText.gameObject.SetActive(dropItem.IsNeedAmount);
			// 通常表示
			normalDropObj.Initialize(dropItem);
			// Both panels receive every item and each one sets its own root active or inactive, so
			// exactly one of the two roots ends up visible.
			slayerEffectObj.Initialize(dropItem);
		}

		[System.Serializable]
		private class NormalDropObject
		{
			[SerializeField]
			private GameObject root = null;
			[SerializeField]
			private Product.UI.Component.BasicText nameText = null;
			[SerializeField]
			private GameObject additionalIcon = null;

			public void Initialize(QuestResultDropItemInfo dropItem)
			{
				// 討伐効果のアイテムは通常表示を非表示
				if (dropItem.ExistSlayerEffect)
				{
					this.root.SetActive(false);
					return;
				}
				this.root.SetActive(true);
				// 名前
				this.nameText.text = dropItem.Name;
				this.additionalIcon.SetActive(dropItem.IsAdditional);
			}
		}

		[System.Serializable]
		private class SlayerEffectObject
		{
			[SerializeField]
			private GameObject root = null;
			[SerializeField]
			private Product.UI.Component.BasicText nameText = null;
			[SerializeField]
			private Product.UI.Component.BasicText slayerBonusText = null;
			[SerializeField]
			private GameObject slayerEffectIcon = null;

			public void Initialize(QuestResultDropItemInfo dropItem)
			{
				if (!dropItem.ExistSlayerEffect)
				{
					this.root.SetActive(false);
					return;
				}
				this.root.SetActive(true);
				this.nameText.text = dropItem.Name;
				this.slayerBonusText.text = dropItem.SlayerBonusText;
				// This branch is reached only when ExistSlayerEffect is true, so the icon is
				// always activated here.
				this.slayerEffectIcon.SetActive(dropItem.ExistSlayerEffect);
			}
		}
	}
}
