/*
 * Shows the player's units either for browsing or for selling, as chosen by the ViewMode passed to
 * the preloader. The preloader builds a UnitListModel and loads the unit UI, the background, the
 * thumbnails and the list part assets. OnPreactive then attaches a status panel and a list part
 * and wires the list's select, validate and decide callbacks. In sell mode each selection is
 * priced by a dry run and kept in currentSelectedCards; on decision it is confirmed in a popup
 * before ExecuteSell runs and the list, panel and info text are reset. OnDisactive returns both
 * parts to the recycle pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;

namespace Product.View.Screen
{
	public class UnitListScreen : BaseScreen
	{
		public enum ViewMode
		{
			Simple = 0,
			Sell = 1,
		}

		#region Editor Members

		[SerializeField]
		private BasicText titleText;
		[SerializeField]
		private Transform unitStatusRoot;
		[SerializeField]
		private Transform unitListRoot;
		[SerializeField]
		private BasicButton backButton;

		#endregion Editor Members

		// The editor wired the back button to OnClickBack.
		void Awake() { backButton.ClickHandler.AddListener(OnClickBack); }

		#region Preload

		/// <summary>
		/// Done compares finished callbacks with the expected total. The total starts at two fixed
		/// loads and grows with the thumbnails and the list part's own loads.
		/// </summary>
		public class Preload : IPreload
		{
			private int count;
			private int total;
			public bool Done { get { return (this.count == this.total); } }

			public Preload(ViewMode viewMode, bool isYokai)
			{
				this.ViewMode = viewMode;
				this.Model = new UnitListModel(isYokai, viewMode == ViewMode.Sell);
			}

			public ViewMode ViewMode { get; private set; }

			public UnitListModel Model { get; private set; }

			public void Load()
			{
				this.count = 0;
				this.total = 2;

				ResourceManager.LoadAsync("ui_unit", ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);
				ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);

				var thumbnails = PathUtil.GetThumbnailBundlePaths();
				// Example: with three thumbnail paths the total is 5 before the list part adds its
				// share, so Done waits for one callback per path.
				this.total += thumbnails.Length;
				ResourceManager.LoadAsync(thumbnails, ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);

				// total is passed by reference so UnitListParts.Preload can add the loads it
				// starts, each reporting through the same counter.
				UnitListParts.Preload(ref this.total, () => ++this.count);
			}
		}

		#endregion

		#region Private Members

		private ViewMode viewMode;

		private UnitListModel model;

		private UnitStatusParts unitStatusParts;

		private UnitListParts unitListParts;

		/// <summary>
		/// Latest selection in sell mode, read by OnCardDecide and Sell; it is cleared after a sale
		/// and on deactivation.
		/// </summary>
		private List<UnitListInfo> currentSelectedCards;

		#endregion Private Members

		#region BaseScreen Overrides

		public override void OnPreactive()
		{
			var preload = base.Preload as Preload;
			this.model = preload.Model;
			this.viewMode = preload.ViewMode;

			this.Initialize();

			// リソースからBGを読み込む
			ScreenManager.AddBackground("bg001|bg_blur", this.CacheKey);
		}

		public override void OnDisactive()
		{
			// Both parts go back to the recycle pool and the fields are nulled, so the next
			// activation fetches parts again in Initialize.
			if (this.unitStatusParts != null)
			{
				ResourceManager.ReturnRecyclePool(this.unitStatusParts.gameObject);
			}
			this.unitStatusParts = null;

			if (this.unitListParts != null)
			{
				ResourceManager.ReturnRecyclePool(this.unitListParts.gameObject);
			}
			this.unitListParts = null;
			this.currentSelectedCards = null;
		}

		#endregion BaseScreen Overrides

		#region Editor Event Methods

		public void OnClickBack()
		{
			ScreenManager.BackScreen();
		}

		#endregion Editor Event Methods

		#region Private Methods

		private void Initialize()
		{
			// タイトル
			this.titleText.DicKey = this.viewMode == ViewMode.Sell ? "UI_TITLE_UNIT_SELL" : "UI_TITLE_UNIT_LIST";

			// 生成済みのものを使いたいので、resource から取ってくる
			var origUnitStatusParts = ResourceManager.GetSync<GameObject>("Parts/Unit/UnitStatusParts", this.CacheKey);
			// The status part is reparented without keeping its world position, and its local
			// scale, rotation and anchored position are reset so that it sits at the root.
			var unitStatusPartsObj = origUnitStatusParts.transform;
			unitStatusPartsObj.SetParent(this.unitStatusRoot, false);
			unitStatusPartsObj.localScale = Vector3.one;
			unitStatusPartsObj.localRotation = Quaternion.identity;
			(unitStatusPartsObj as RectTransform).anchoredPosition = Vector2.zero;
			this.unitStatusParts = origUnitStatusParts.GetComponent<UnitStatusParts>();
			this.unitStatusParts.Initialize(this.model.EmptyCard);

			// The list gets its cards from a provider that ignores its argument and asks the model
			// each time; sell mode maps to the list's Sell mode and any other mode maps to Simple.
			this.unitListParts = ResourceManager.GetSync<GameObject>("Parts/Unit/UnitListParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<UnitListParts>();
			this.unitListParts.Initialize
			(
				this.unitListRoot,
				this.model.SelectConditionInfo,
				_ => this.model.GetCardList(),
				this.viewMode == ViewMode.Sell ? UnitListParts.ViewMode.Sell : UnitListParts.ViewMode.Simple, null,
				onSelectCard: this.OnSelectedCard,
				onValidate: this.OnValidateSelectedCard,
				onDecide: this.OnCardDecide
			);

			// 素材選択画面の値を元にステータスを更新する
			this.UpdateInfoText(0, 0);

			// ユニット一覧を表示する
			this.ShowUnitList();
		}

		private void OnSelectedCard(List<UnitListInfo> selectedCards)
		{
			// Browsing shows the first selected card. Selling shows the last one and also
			// refreshes the price preview.
			if (this.viewMode == ViewMode.Simple)
			{
				if (selectedCards.Count == 0)
				{
					this.unitStatusParts.Initialize(this.model.EmptyCard);
				}
				else
				{
					this.unitStatusParts.Initialize(selectedCards[0]);
				}
			}
			else // 売却のプレビューを表示する
			{
				// The dry run prices the current selection without selling, and its coin total
				// feeds the info text.
				var info = this.model.ExecuteSellDryrun(selectedCards);
				this.UpdateInfoText(selectedCards.Count, info.Coin);

				if (selectedCards.Count == 0)
				{
					this.unitStatusParts.Initialize(this.model.EmptyCard);
				}
				else
				{
					this.unitStatusParts.Initialize(selectedCards[selectedCards.Count - 1]);
				}

				// Only sell mode stores the selection, for OnCardDecide and Sell to use.
				this.currentSelectedCards = selectedCards;
			}
		}

		private bool OnValidateSelectedCard(List<UnitListInfo> selectedCards)
		{
			// 表示
			if (this.viewMode == ViewMode.Simple)
			{
				return true;
			}

			// 売却
			if (selectedCards[selectedCards.Count - 1].IsInDeck)
			{
				// デッキイン済みはやだ。
				return false;
			}

			// The in-deck check above reads the last element, so sell validation expects a
			// non-empty list. Example: with a maximum of 10, an eleventh card shows the over-limit
			// alert and is rejected.
			if (selectedCards.Count > this.model.MaxSelectElementCount)
			{
				// これ以上まぜんて~
				// 本当は押せないようにボタンを disable にしたいが、
				// リストを追加することを想定し、
				// 外からは push のみを指定できるようにすると、
				// validation のために disable にできなくなるので、
				// validation は成功しておき、選択をしないで
				// ダイアログで説明する
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, this.model.OverMaxSelectElementText);
				return false;
			}

			return true;
		}

		private void OnCardDecide()
		{
			// 最終確認
			var info = this.model.ExecuteSellDryrun(this.currentSelectedCards);
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, new UnitSellConfirmContent(info, Sell));
		}

		private void Sell()
		{
			ScreenManager.ShowLoadingIndicator(true);
			// Everything is reset only inside the result callback: the header, the selection, the
			// list contents, the status panel and the info text. The completion alert follows, and
			// the loading indicator is hidden last.
			this.model.ExecuteSell(this.currentSelectedCards, res =>
			{
				// ヘッダーの表示を更新
				ScreenManager.UpdateHeader();
				this.currentSelectedCards = null;
				this.unitListParts.Refresh();
				this.unitStatusParts.Initialize(this.model.EmptyCard);

				this.UpdateInfoText(0, 0);

				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_UNIT_SELL_COMPLETE");

				ScreenManager.HideLoadingIndicator();
			});
		}

		private void ShowUnitList()
		{
			this.unitListParts.OpenImmediate();
			this.unitListParts.PopulateList();
		}

		private void UpdateInfoText(int selectedCount, int salePrice)
		{
			// Example in sell mode: three cards selected out of a maximum of 10 at a price of 1500
			// pass (3, 10) and (1500) to the two localized formats. Browsing passes empty strings
			// for both.
			var maxCount = this.model.UnitCount;
			if (this.viewMode == ViewMode.Simple)
			{
				this.unitListParts.UpdateInfoText(maxCount, string.Empty, string.Empty);
			}
			else
			{
				var currentCount = string.Format(Localizer.Localize("UI_TITLE_UNIT_SELL_COUNT_FORMAT"), selectedCount, this.model.MaxSelectElementCount);
				var currentHave = string.Format(Localizer.Localize("UI_TITLE_UNIT_SELL_AMOUNT_FORMAT"), salePrice);
				this.unitListParts.UpdateInfoText(maxCount, currentCount, currentHave);
			}
		}

		#endregion Private Methods
	}
}
