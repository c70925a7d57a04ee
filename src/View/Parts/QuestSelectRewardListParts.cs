/*
 * Shows a popup listing quest reward items. The static Show adds the popup under the popup root
 * and passes the rewards to Setup. Setup loads the ui_item bundle, assigns a provider and starts a
 * coroutine that waits one frame, then populates the list and opens the popup. Rows are built from
 * QuestSelectRewardItemParts. Each row's badge is cleared before it returns to ResourceManager's
 * recycle pool. A tap on the popup closes it, and closing clears the list.
 */
namespace Product.View.Parts {
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UI.Component;
	using Product.View.Model;

	public class QuestSelectRewardListParts : BasePopupParts, UnityEngine.EventSystems.IPointerClickHandler {
		/// <summary>The editor wired a tap on the popup to Close.</summary>
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData e) { Close(); }

		/// <summary>
		/// Supplies the fixed-size list. Len is the list's Count and every cell is 544 by 126. An
		/// index outside 0 to Count-1 gives null.
		/// </summary>
		private class RewardListProvider : ICellProvider {
			private static readonly Vector2 CellSize = new Vector2(544f, 126f);
			private List<QuestRewardItemInfo> rewards;

			public RewardListProvider(List<QuestRewardItemInfo> rewards) {
				this.rewards = rewards;
			}

			public int Len => this.rewards.Count;

			public Vector2 Size => CellSize;

			public RectTransform GetCell(int index) {
				if(index < 0 || Len <= index) return null;
				// Each row object comes from ResourceManager under the current screen's cache key
				// and is filled for the reward at that index.
				var parts = ResourceManager.GetSync<GameObject>("Parts/QuestSelect/QuestSelectRewardItemParts", ScreenManager.CurrentScreen.CacheKey)
					    .GetComponent<QuestSelectRewardItemParts>();
				parts.ResetView(rewards[index]);
				return parts.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell) {
				// The row's badge effect is disposed before pooling, so a row taken from the pool
				// later does not carry a stale animation.
				var parts = cell.GetComponent<QuestSelectRewardItemParts>();
				parts.Clear();
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		[SerializeField] private BasicFixedSizeList rewardList;

		public static void Show(List<QuestRewardItemInfo> rewards) {
			var parts =
				ScreenManager.AddParts<QuestSelectRewardListParts>(
					ScreenRoot.Popup,
					"Parts/QuestSelect/QuestSelectRewardListParts",
					ScreenManager.CurrentScreen.CacheKey);
			parts.Setup(rewards);
		}

		protected override void OnClosed() {
			this.rewardList.Clear();
		}

		private void Setup(List<QuestRewardItemInfo> rewards) {
			// Loads the ui_item bundle under the screen's cache key before any row exists.
			ResourceManager.LoadSync("ui_item", ScreenManager.CurrentScreen.CacheKey);
			rewardList.Provider = new RewardListProvider(rewards);
			StartCoroutine(this.OpenRewardList());
		}

		private IEnumerator OpenRewardList() {
			// OnEnable 辺りでキャッシュを使用するので1フレーム待つ
			yield return null;
			// Rows are built before Open, so the popup appears with its list already filled.
			rewardList.Populate();
			Open();
		}
	}
}
