/*
 * Notice-list popup whose live instance is tracked in a static field. Show creates the parts on
 * the popup layer, initializes them, sets a half-transparent background and opens. Hide closes the
 * tracked instance and marks the close as forced. A nested provider loads one cell per requested
 * index and returns cells to the recycle pool. When closing finishes, the callback learns whether
 * the close came from Hide.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	お知らせの一覧表示用のパーツ
	/// [Summary]		リスト表示でセルの中身をパーツから取るだけ
	/// [CreateDate]	2017/06/07
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	public class NotificationListParts : BasePopupParts
	{
		/// <summary>
		/// Cleared by Close, Hide and OnDisable, so it is non-null only while the most recently
		/// shown popup is open. Show overwrites it without checking for an open one.
		/// </summary>
		private static NotificationListParts currentParts = null;

		[SerializeField]
		private BasicFixedSizeList notificationList;

		[SerializeField]
		private BasicButton closeButton;

		// The editor wired the close button to Close.
		void Awake() { closeButton.ClickHandler.AddListener(Close); }

		private Action<bool> closedCallback;
		private bool isForceClosed;

		#region Public API

		/// <summary>
		/// お知らせの一覧を出すポップアップを表示する
		/// </summary>
		/// <param name="notificationInfoList"></param>
		/// <param name="closedCallback"></param>
		public static void Show(IList<NotificationInfo> notificationInfoList, Action<bool> closedCallback = null)
		{
			// 一旦存在チェック更新しちゃう問題になったら別の手法を取る
			currentParts = ScreenManager.AddParts<NotificationListParts>(
				ScreenRoot.Popup, "Parts/Notification/NotificationListParts", ScreenManager.CurrentScreen.CacheKey);
			currentParts.Initialize(notificationInfoList, closedCallback);
			currentParts.backgroundAlpha = 0.5f;
			currentParts.Open();
		}

		/// <summary>
		/// お知らせの一覧を出すポップアップを閉じる
		/// </summary>
		public static void Hide()
		{
			if (currentParts == null)
			{
				return;
			}
			// Set before Close so that OnClosed later reports true. A close from the button leaves
			// the false value that Initialize set.
			currentParts.isForceClosed = true;
			currentParts.Close();
			currentParts = null;
		}
		#endregion

		/// <summary>
		/// 閉じる
		/// </summary>
		public override void Close()
		{
			currentParts = null;
			base.Close();
		}

		/// <summary>
		/// 閉じきってから呼ばれるやつ
		/// </summary>
		protected override void OnClosed()
		{
			closedCallback.SafeInvoke(isForceClosed);
			base.OnClosed();
		}

		/// <summary>
		/// 無効化された時に参照を外す
		/// </summary>
		private void OnDisable()
		{
			currentParts = null;
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="notificationInfoList"></param>
		private void Initialize(IList<NotificationInfo> notificationInfoList, Action<bool> callback)
		{
			this.isForceClosed = false;
			closedCallback = callback;
			notificationList.Provider = new CellProvider(notificationInfoList);
			StartCoroutine(PopulateList());
		}

		/// <summary>
		/// 配置していると重くなっちゃうので
		/// </summary>
		/// <returns></returns>
		private IEnumerator PopulateList()
		{
			// Waiting for the end of the frame moves cell creation out of the frame in which Show
			// runs.
			yield return new WaitForEndOfFrame();
			notificationList.Populate(0);
		}

		/// <summary>
		/// 固定長リストのデータを管理してくれるやつ
		/// </summary>
		private class CellProvider : ICellProvider
		{
			private readonly Vector2 size = new Vector2(542f, 104f);
			private readonly IList<NotificationInfo> notificationList;

			public CellProvider(IList<NotificationInfo> notificationList)
			{
				this.notificationList = notificationList;
			}

			public int Len
			{
				get
				{
					return notificationList.Count;
				}
			}

			public Vector2 Size
			{
				get
				{
					return this.size;
				}
			}

			public RectTransform GetCell(int index)
			{
				// Indices outside 0 to Count-1 return null instead of a cell; with an empty list,
				// every index does.
				if (index < 0 || this.Len <= index)
				{
					return null;
				}
				// Each request takes a cell object under the current screen's cache key and resets
				// it with that index's info. Layout uses the fixed 542 by 104 size, not the cell's
				// own rect.
				var cellObj = ResourceManager.GetSync<GameObject>("Parts/Notification/NotificationListCellParts", ScreenManager.CurrentScreen.CacheKey);
				var cell = cellObj.GetComponent<NotificationListCellParts>();
				cell.ResetView(notificationList[index]);
				return cell.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}
