/*
 * Runs the present box popup. Show adds it under the popup root, and Open loads the item
 * resources, then fills the list with page 1 of presents before the base open runs. A tab switches
 * between the present list and the history list, reloading page 1 from PresentBoxModel each time.
 * SetupList rebuilds the fixed-size list with a new PresentCellProvider. Claiming one present or
 * all of them goes through the model, reloads the current page, and only then shows a limit alert,
 * the received-item popup, or the alert followed by the popup. Closing clears the list, runs the
 * caller's callback and unloads the item cache.
 */
using System;
using System.Collections.Generic;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// プレゼントボックスパーツ
	/// </summary>
	public class PresentBoxParts : BasePopupParts
	{
		/// <summary>
		/// The enum values double as tab indexes, PresentList 0 and HistoryList 1, which
		/// OnClickPage, Open and OnValidateMenuTab rely on.
		/// </summary>
		private enum ViewMode
		{
			PresentList,
			HistoryList,
		}

		[SerializeField]
		private BasicTab menuTab;
	
		[SerializeField]
		private BasicButton allReceiveButton;
	
		[SerializeField]
		private BasicText warningText;

		[SerializeField]
		BasicFixedSizeList presentList;

		[SerializeField]
		private BasicButton closeButton;
		
		/// <summary>
		/// The page last loaded. On the present tab it is replaced by the page number the model
		/// returns.
		/// </summary>
		private int currentPageNo;
		
		private ViewMode mode;

		/// <summary>
		/// Created in Open; OnClickPage ignores tab changes until it exists.
		/// </summary>
		private PresentBoxModel viewModel;
		
		private List<PresentBoxInfo> presentItems;
		
		private Action onClosed;
		
		private bool IsShowPresentList { get { return this.mode == ViewMode.PresentList; } }
		
		void Awake()
		{
			// The editor wired the tab, the claim-all button and the close button to their handlers.
			menuTab.ChangePageHandler.AddListener(OnClickPage); allReceiveButton.ClickHandler.AddListener(OnAllReceiveClick); closeButton.ClickHandler.AddListener(Close);
		}

		public static void Show(Action onClosed)
		{
			PresentBoxParts popup = ScreenManager.AddParts<PresentBoxParts>(
				ScreenRoot.Popup, "Parts/PresentBox/PresentBoxParts", ScreenManager.CurrentScreen.CacheKey);
			popup.onClosed = onClosed;
			popup.backgroundAlpha = 0.5f;
			popup.Open();
		}

		public override void Open()
		{
			// Every Open starts from a fresh model on the present tab.
			this.viewModel = new PresentBoxModel();
			this.mode = ViewMode.PresentList;
			ScreenManager.ShowLoadingIndicator(true);
			ResourceManager.LoadAsync("ui_item", ResourceCacheKey.Item, path =>
			{
				menuTab.SetActive((int)mode, true);
				// base.Open runs only after the first page is in the list.
				this.InitializeList(1, () => { base.Open(); });
		
				ScreenManager.HideLoadingIndicator();
			});
		}
		
		public void OnClickPage(int page)
		{
			if (this.viewModel == null)
			{
				return;
			}
			
			ViewMode beforeMode = this.mode;
			
			// Any page other than 0 maps to HistoryList. Reselecting the current tab returns
			// without reloading.
			this.mode = page == (int)ViewMode.PresentList
				? ViewMode.PresentList
				: ViewMode.HistoryList;
			
			if (beforeMode == this.mode)
			{
				return;
			}

			this.InitializeList(1);
		}

		public void OnAllReceiveClick()
		{
			ScreenManager.ShowLoadingIndicator(true);
			viewModel.ReceiveAllPresent((staus, receiveItems) =>
			{
				// Reloads the page the user was on and shows the claim outcome only after that
				// reload, so the list already reflects the claim.
				this.InitializeList(currentPageNo,
					() =>
					{
						this.OnReceived(staus, receiveItems);
					});
				ScreenManager.HideLoadingIndicator();
			});
		}

		protected override void OnClosed()
		{
			this.presentList.Clear();
			this.allReceiveButton.IsGray = false;
			onClosed.SafeInvoke();
			
			ResourceManager.UnloadCache(ResourceCacheKey.Item);
		}
		
		private void InitializeList(int pageNo,  Action callback = null)
		{
			this.currentPageNo = pageNo;
			
			// The indicator stays up until the model's callback has built the list.
			// onListInitialize then hides it and runs the caller's callback.
			ScreenManager.ShowLoadingIndicator(true);

			Action onListInitialize = () =>
			{
				ScreenManager.HideLoadingIndicator();
				callback.SafeInvoke();
			};
			
			if (this.IsShowPresentList)
			{
				this.viewModel.GetPresentList(this.currentPageNo, (no, presentList) =>
				{
					// The model's page number replaces the requested one and is kept for later
					// reloads. The history branch keeps the requested page.
					this.currentPageNo = no;
					SetupList(presentList, onListInitialize);
				});
			}
			else
			{
				this.viewModel.GetHistoryList(this.currentPageNo, histroyList =>
				{
					SetupList(histroyList, onListInitialize);
				}, isInit: true);
			}
		}

		private void SetupList(List<PresentBoxInfo> itemList, Action callback = null)
		{
			warningText.DicKey = this.viewModel.GetWaringTextKey(isPresentList: this.IsShowPresentList);

			if (!this.IsShowPresentList)
			{
				this.allReceiveButton.IsGray = false;
			}
			// The claim-all button is hidden on the history tab.
			this.allReceiveButton.gameObject.SetActive(this.IsShowPresentList);
			
			// On the present tab the button is enabled and not gray only when the page has at
			// least one entry.
			this.allReceiveButton.IsEnabled = itemList.Count > 0;
			this.allReceiveButton.IsGray = !this.allReceiveButton.IsEnabled;

			// A new provider is built per load, with OnReceiveClick as the per-row claim handler.
			this.presentList.Provider = new PresentCellProvider(itemList, OnReceiveClick);
			presentList.Populate();

			callback.SafeInvoke();
		}

		private void OnReceiveClick(long presentId)
		{
			ScreenManager.ShowLoadingIndicator(true);
			
			viewModel.ReceivePresent(presentId, (staus, receiveItems) =>
			{
				this.InitializeList(currentPageNo,
					() =>
					{
						this.OnReceived(staus, receiveItems);
					});
				ScreenManager.HideLoadingIndicator();
			});
		}

		private void OnReceived(PresentBoxModel.ReceiveStatus status, List<PresentReceiveItemInfo> receivePresents)
		{
			// Error shows only the limit alert. Warning shows a partial-limit alert whose callback
			// then lists the received items. Any other status lists them at once.
			if (status == PresentBoxModel.ReceiveStatus.Error)
			{
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_POSSESSION_LIMIT_OVER", true, true);
			}
			else if (status == PresentBoxModel.ReceiveStatus.Warning)
			{
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_POSSESSION_SOME_LIMIT_OVER",
					() => ShowReceiveItemList(receivePresents), true, true);
			}
			else
			{
				this.ShowReceiveItemList(receivePresents);
			}
		}

		void ShowReceiveItemList(List<PresentReceiveItemInfo> receivePresents)
		{
			PopupBaseParts.Create(ScreenRoot.Popup,
				CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame,
				new PresentReceiveResultContent(receivePresents));
		}

		[AuthorizeAccess]
		bool OnValidateMenuTab(int index)
		{
			// Accepts only tab indexes 0 and 1.
			return index >= 0 && index < (int)ViewMode.HistoryList + 1;
		}


//===========================================
// Private class.
//===========================================
		class PresentCellProvider : ICellProvider
		{
			private readonly string amountFormat;
			
			static readonly Vector2 CellSize = new Vector2(544f, 126f);

			private List<PresentBoxInfo> itemList;
			
			private Action<long> clickAction;

			public PresentCellProvider(List<PresentBoxInfo> itemList, Action<long> clickAction)
			{
				this.itemList = itemList;
				this.clickAction = clickAction;
				this.amountFormat = Localizer.Localize("UI_PARAM_ITEM_QUANTITY");
			}
			
			public int Len
			{
				get { return this.itemList.Count; }
			}

			public Vector2 Size
			{
				get { return CellSize; }
			}

			public RectTransform GetCell(int index)
			{
				// An out-of-range index returns null instead of a row.
				if (index < 0 || this.Len <= index)
				{
					return null;
				}

				GameObject cellObject = ResourceManager.GetSync<GameObject>("Parts/PresentBox/PresentItemParts", ResourceCacheKey.Item);
				PresentItemParts cell = cellObject.GetComponent<PresentItemParts>();
				cell.ResetView(itemList[index], clickAction, amountFormat);

				return cell.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}
