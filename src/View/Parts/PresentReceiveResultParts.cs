/*
 * Lists the names of items received from presents. Initialize gives the fixed-size list a provider
 * over the PresentReceiveItemInfo list, and a coroutine calls Populate one frame later. Each row
 * is a recycled ReceiveResultItemParts showing one item's Name, fetched under the current screen's
 * cache key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// プレゼント受取り結果パーツ
	/// </summary>
	public class PresentReceiveResultParts : MonoBehaviour
	{
		/// <summary>
		/// The list passed in must not be null, because Len reads its Count.
		/// </summary>
		private class ReceiveItemCellProvider : ICellProvider
		{
			static readonly Vector2 CellSize = new Vector2(380f, 50f);

			private List<PresentReceiveItemInfo> receiveItems;
			
			private Action<long> clickAction;

			public ReceiveItemCellProvider(List<PresentReceiveItemInfo> receiveItems)
			{
				this.receiveItems = receiveItems;
			}
			
			
			public int Len
			{
				get { return this.receiveItems.Count; }
			}

			public Vector2 Size
			{
				get { return CellSize; }
			}

			public RectTransform GetCell(int index)
			{
				// An index outside 0..Count-1 returns null instead of a row.
				if (index < 0 || this.Len <= index)
				{
					return null;
				}
							
				var cellObject = ResourceManager.GetSync<GameObject>("Parts/PresentBox/ReceiveResultItemParts", ScreenManager.CurrentScreen.CacheKey);
				ReceiveResultItemParts cell = cellObject.GetComponent<ReceiveResultItemParts>();
				cell.ResetView(receiveItems[index].Name);

				return cell.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		[SerializeField]
		private BasicFixedSizeList receiveItemList;
		
		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(List<PresentReceiveItemInfo> receiveItems)
		{
			Setup(receiveItems);
		}
		
		/// <summary>
		/// UI設定
		/// </summary>
		private void Setup(List<PresentReceiveItemInfo> receiveItems)
		{
			this.receiveItemList.Provider = new ReceiveItemCellProvider(receiveItems);

			this.StartCoroutine(PopulateList());
		}
		
		private IEnumerator PopulateList()
		{
			// Populate is deferred to the next frame by yielding null.
			yield return null;
			receiveItemList.Populate();
		}
	}
}
