/*
 * Shows a popup listing item-collect event rewards. The static Show adds the popup under the popup
 * root and calls Setup. Setup picks the loop or non-loop layout, loads the ui_item bundle and
 * gives the fixed-size list a provider. It then starts a coroutine that waits one frame before
 * populating the list and opening the popup. The provider builds each row from a
 * QuestSelectEventRewardItemParts prefab and hands rows back to ResourceManager's recycle pool.
 * The list is cleared when the popup closes.
 */
namespace Product.View.Parts {
	using System.Collections;
	using UnityEngine;
	using UI.Component;
	using Product.View.Model;

	public class QuestSelectEventRewardListParts : BasePopupParts, UnityEngine.EventSystems.IPointerClickHandler {
		/// <summary>The editor wired the non-loop layout's loop reward button to OnClickShowLoopReward, and the popup's other taps to Close.</summary>
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData e) { if(NonLoopTypeRoot.activeSelf && e.pointerPress != null && e.pointerPress.transform.IsChildOf(NonLoopTypeRoot.transform)) OnClickShowLoopReward(); else Close(); }

		/// <summary>
		/// Supplies the fixed-size list. Len is the reward count and every cell is 544 by 104.
		/// GetCell returns null for any index outside 0 to Len-1, so with 3 rewards, index 3 gives
		/// null.
		/// </summary>
		private class RewardListProvider : ICellProvider {
			private static readonly Vector2 CellSize = new Vector2(544f, 104f);
			private ItemCollectEventRewardInfo[] rewards;

			public RewardListProvider(ItemCollectEventRewardInfo[] rewards) {
				this.rewards = rewards;
			}

			public int Len => this.rewards.Length;

			public Vector2 Size => CellSize;

			public RectTransform GetCell(int index) {
				if(index < 0 || Len <= index) return null;
				// Each row object comes from ResourceManager under the current screen's cache key.
				// ReturnCell gives it back to the recycle pool instead of destroying it, so the
				// same object can later show another reward.
				var r = ResourceManager.GetSync<GameObject>(
					"Parts/QuestSelect/QuestSelectEventRewardItemParts",
					ScreenManager.CurrentScreen.CacheKey);
				var parts = r.GetComponent<QuestSelectEventRewardItemParts>();
				parts.ResetView(this.rewards[index]);
				return r.transform as RectTransform;
			}

			public void ReturnCell(GameObject cell) {
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		[SerializeField] private BasicFixedSizeList rewardList;
		[SerializeField] private GameObject NonLoopTypeRoot;
		[SerializeField] private GameObject LoopTypeRoot;

		/// <summary>
		/// Stored by Show and run when the non-loop layout's loop reward button is used.
		/// </summary>
		private System.Action onClickShowLoopReward;

		public void OnClickShowLoopReward() {
			this.onClickShowLoopReward.SafeInvoke();
		}

		public static void Show(ItemCollectEventRewardInfo[] rewards, bool isLoopType, System.Action onClickShowLoopReward) {
			var parts =
				ScreenManager.AddParts<QuestSelectEventRewardListParts>(
					ScreenRoot.Popup,
					"Parts/QuestSelect/QuestSelectEventRewardListParts",
					ScreenManager.CurrentScreen.CacheKey);
			parts.Setup(rewards, isLoopType);
			// The callback is stored after Setup. That is still before any tap can reach it,
			// because Setup only starts the coroutine, and the coroutine opens the popup a frame
			// later.
			parts.onClickShowLoopReward = onClickShowLoopReward;
		}

		protected override void OnClosed() {
			this.rewardList.Clear();
		}

		private void Setup(ItemCollectEventRewardInfo[] rewards, bool isLoopType) {
			// Exactly one root is active: the non-loop layout when isLoopType is false, the loop
			// layout when it is true.
			NonLoopTypeRoot.SetActive(isLoopType == false);
			LoopTypeRoot.SetActive(isLoopType == true);

			// The ui_item bundle is loaded synchronously under the screen's cache key before the
			// provider is assigned, ahead of any row being built.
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
