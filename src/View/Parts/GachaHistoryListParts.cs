/*
 * Opens a gacha history popup after preloading the assets it needs. Show gathers the distinct
 * asset paths of the entries and loads them asynchronously; it opens once all loads report back,
 * or at once when there are none. Open adds the popup, dims its backdrop, attaches a CellProvider,
 * calls preloadCallback, and then populates the list. Tapping the popup closes it.
 */
using System;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class GachaHistoryListParts : BasePopupParts, UnityEngine.EventSystems.IPointerClickHandler
	{
		/// <summary>A tap on the popup closes it (the editor wired the popup's tap to Close).</summary>
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { Close(); }

		private class CellProvider : ICellProvider
		{
			/// <summary>
			/// Each history cell is 544 by 126, built from the array that was passed in.
			/// </summary>
			private static readonly Vector2 CellSize = new Vector2(544f, 126f);

			private GachaHistoryInfo[] infos;

			public int Len => infos.Length;

			public Vector2 Size => CellSize;

			public CellProvider(GachaHistoryInfo[] infos)
			{
				this.infos = infos;
			}

			public RectTransform GetCell(int index)
			{
				if (index < 0 || Len <= index)
				{
					return null;
				}
				GameObject sync = ResourceManager.GetSync<GameObject>("parts/Gacha/HistoryInfoParts", ScreenManager.CurrentScreen.CacheKey);
				GachaThumbnailInfoParts component = sync.GetComponent<GachaThumbnailInfoParts>();
				component.Initialize(infos[index]);
				return component.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		[SerializeField]
		private BasicFixedSizeList list;

		public static void Show(GachaHistoryInfo[] infos, Action preloadCallback)
		{
			// The set removes duplicate paths. For example, 5 entries that share 2 paths give
			// total 2, so Open runs on the second load callback.
			HashSet<string> hashSet = new HashSet<string>();
			for (int i = 0; i < infos.Length; i++)
			{
				hashSet.Add(infos[i].AssetPath);
			}
			// An empty array gives no paths, so the popup opens without loading anything.
			if (hashSet.Count == 0)
			{
				Open(infos, preloadCallback);
				return;
			}
			int total = hashSet.Count;
			int count = 0;
			ResourceManager.LoadAsync(IEnumerableExtensions.ToArray(hashSet), ScreenManager.CurrentScreen.CacheKey, delegate
			{
				// count is shared by the closure, so the popup waits until total load callbacks
				// have arrived.
				if (++count >= total)
				{
					Open(infos, preloadCallback);
				}
			});
		}

		private static void Open(GachaHistoryInfo[] infos, Action preloadCallback)
		{
			GachaHistoryListParts gachaHistoryListParts = ScreenManager.AddParts<GachaHistoryListParts>(ScreenRoot.Popup, "parts/Gacha/HistoryParts", ScreenManager.CurrentScreen.CacheKey);
			gachaHistoryListParts.backgroundAlpha = 0.5f;
			gachaHistoryListParts.list.Provider = new CellProvider(infos);
			gachaHistoryListParts.Open();
			// preloadCallback runs after the popup opens and before the list is populated.
			preloadCallback.SafeInvoke();
			gachaHistoryListParts.list.Populate();
		}
	}
}
