/*
 * Shows the coins earned and the list of dropped items, then follow-up popups. Setup fills the
 * texts and installs a DropItemCellProvider over the item list, and Open fades the content in over
 * 0.25s. Once the fade ends, OnOpened shows the item-collect event reward popup if there is one,
 * and then the first-clear alert when that flag is set. Each list row comes from a pooled
 * QuestResultDropItemParts prefab, is filled through ResetView, and goes back to the pool when the
 * list releases it.
 */
using Product.UI.Component;
using Product.View.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// クエスト結果画面・獲得アイテムの表示UI
	/// </summary>
	public class QuestResultGainItemParts : QuestResultParts
	{
		[SerializeField]
		private BasicText gainCoin = null;
		[SerializeField]
		private BasicText gainAp = null;
		[SerializeField]
		private BasicFixedSizeList gainItemList = null;
		[SerializeField]
		private GameObject emptyTextObject = null;
		[SerializeField]
		private GameObject limitOverTextObject = null;

		private QuestResultGainItemInfo gainItemInfo = null;
		private System.Action onClose = null;

		public override void Open()
		{
			// The fade completion enables taps and calls OnOpened, which marks the part opened so
			// that Close will run.
			this.currentTween = UIAnimationExtentions.FadeTo(contentRoot, 1.0f, 0.25f, GoEaseType.Linear, _ =>
			{
				this.currentTween.destroy();
				this.currentTween = null;
                EnableTapButton = true;
                OnOpened();
            });
			Go.addTween(this.currentTween);
		}

		protected override void Setup(IQuestResultInfo info)
		{
			// If info is not a QuestResultGainItemInfo, the cast yields null and the next line
			// throws.
			this.gainItemInfo = info as QuestResultGainItemInfo;
			this.gainCoin.text = this.gainItemInfo.GainCoin;
			// The AP label is always hidden on this page.
			this.gainAp.gameObject.SetActive(false);
			// The empty-state text is shown only when no items dropped.
			this.emptyTextObject.SetActive(gainItemInfo.GainItems.Count == 0);
			this.limitOverTextObject.SetActive(gainItemInfo.IsItemLimitOver);
			this.gainItemList.Provider = new DropItemCellProvider(this.gainItemInfo.GainItems);
			this.gainItemList.Populate(0);
		}

        protected override void OnOpened()
        {
            base.OnOpened();
            ShowItemCollectEventReward();
        }

        /// <summary>
        /// The event popup is shown only for a non-null result with at least one reward name. Its
        /// content receives ShowFirstClearReward, so the first-clear alert follows it; otherwise
        /// that alert is reached directly.
        /// </summary>
        private void ShowItemCollectEventReward()
        {
            if (gainItemInfo.ItemCollectEventResult == null || 
                gainItemInfo.ItemCollectEventResult.RewardNames.Length == 0)
            {
                ShowFirstClearReward();
                return;
            }

            var content = new ItemCollectEventReceiveResultContent(gainItemInfo.ItemCollectEventResult, ShowFirstClearReward);
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, content);
        }

        private void ShowFirstClearReward()
        {
            if (!gainItemInfo.HasFirstClearReward)
            {
                return;
            }

            PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_FIRST_QUEST_CLEAR", "UI_DES_FIRST_QUEST_CLEAR", null, true, true);
        }

        private class DropItemCellProvider : ICellProvider
		{
			/// <summary>
			/// Every row uses the same size, which the fixed-size list reads through Size.
			/// </summary>
			private static readonly Vector2 CellSize = new Vector2(548, 108);

			private List<QuestResultDropItemInfo> itemList = null;

			public DropItemCellProvider(List<QuestResultDropItemInfo> itemList)
			{
				this.itemList = itemList;
			}

			public int Len
			{
				get { return itemList.Count; }
			}

			public Vector2 Size
			{
				get { return CellSize; }
			}

			public RectTransform GetCell(int index)
			{
				// Indexes outside 0 to Len-1 yield null and never touch the pool.
				if (index < 0 || Len <= index) return null;

				// Rows are taken from the resource cache and returned through ReturnCell, so a row
				// may be reused for another item; ResetView's request id keeps thumbnails matched.
				var obj = ResourceManager.GetSync<GameObject>("Parts/QuestResultDropItemParts", ScreenManager.CurrentScreen.CacheKey);
				obj.GetComponent<QuestResultDropItemParts>().ResetView(itemList[index]);
				return obj.transform as RectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}
