/*
 * Shows the outcome of a reward claim: Initialize writes the collected item's name into a text
 * field and gives a fixed-size list a nested cell provider over the array of reward names. A
 * coroutine fills the list one frame later. Each row the list asks for is a recycled
 * ReceiveResultItemParts showing one name.
 */
using System.Collections;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// アイテム収集報酬受取り結果パーツ
	/// </summary>
	public class ItemCollectEventReceiveResultParts : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Serves one row per string in receiveItems. The array must not be null, because Len reads
		/// its Length.
		/// </summary>
		private class ReceiveItemCellProvider : ICellProvider
		{
			static readonly UnityEngine.Vector2 CellSize = new UnityEngine.Vector2(380f, 50f);

			private string[] receiveItems;
			
			private System.Action<long> clickAction;

			public ReceiveItemCellProvider(string[] receiveItems)
			{
				this.receiveItems = receiveItems;
			}
			
			public int Len
			{
				get { return this.receiveItems.Length; }
			}

			public UnityEngine.Vector2 Size
			{
				get { return CellSize; }
			}

			public UnityEngine.RectTransform GetCell(int index)
			{
				// An index outside 0..Len-1 gets null instead of a row. For example, index 3 of a
				// three-name array returns null.
				if (index < 0 || this.Len <= index)
				{
					return null;
				}
							
				// Rows are fetched under the current screen's cache key. ReturnCell hands them
				// back to the recycle pool when the list drops them.
				var cellObject = ResourceManager.GetSync<UnityEngine.GameObject>("Parts/PresentBox/ReceiveResultItemParts", ScreenManager.CurrentScreen.CacheKey);
				ReceiveResultItemParts cell = cellObject.GetComponent<ReceiveResultItemParts>();
				cell.ResetView(receiveItems[index]);

				return cell.CachedRectTransform;
			}

			public void ReturnCell(UnityEngine.GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		[UnityEngine.SerializeField]
		BasicText collectItemName;

		[UnityEngine.SerializeField]
		BasicFixedSizeList receiveItemList;

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(ItemCollectEventResultInfo result)
		{
			Setup(result);
		}

		/// <summary>
		/// UI設定
		/// </summary>
		private void Setup(ItemCollectEventResultInfo result)
		{
			this.collectItemName.text = result.CollectItemName;
			this.receiveItemList.Provider = new ReceiveItemCellProvider(result.RewardNames);

			this.StartCoroutine(PopulateList());
		}

		private IEnumerator PopulateList()
		{
			// Yielding null delays Populate until the next frame.
			yield return null;
			this.receiveItemList.Populate();
		}
	}
}
