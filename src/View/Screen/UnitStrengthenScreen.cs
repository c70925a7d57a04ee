/*
 * Runs the unit strengthen and evolution screen as two tab pages that share one model and one
 * status panel. The preloader counts its loads, including easy tutorial assets only while that
 * tutorial is not cleared, and builds the UnitStrengthenModel. Initialize attaches the status
 * panel and forces page 0 through OnChangeStrengthenMenu by starting from ViewMode.None. Each
 * later tab change closes any open unit list, switches the model's strengthen type and shows the
 * matching parts. Base cards and feed cards are picked through ShowUnitList, whose callbacks
 * preview, save or evolve the choice; OnDisactive disposes the list, pools the panel and unloads
 * the screen's caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;

namespace Product.View.Screen
{
	public class UnitStrengthenScreen : BaseScreen
	{
		#region Preload

		/// <summary>
		/// Done compares callbacks against a total built from six fixed loads, the thumbnails, any
		/// tutorial assets, and whatever UnitListParts.Preload adds through the reference.
		/// </summary>
		public class Preload : IPreload
		{
			private int count;
			private int total;
			public bool Done { get { return (this.count == this.total); } }

			public Preload(bool isYokai, bool isDirectMove)
			{
				this.Model = new UnitStrengthenModel(isYokai);
				this.IsDirectMove = isDirectMove;
			}

			public bool IsDirectMove { get; private set; }

			public UnitStrengthenModel Model { get; private set; }

			public void Load()
			{
				this.count = 0;
                this.total = 6; // bg, SE, strip_empty, item, animation, statusParts

				var thumbnails = PathUtil.GetThumbnailBundlePaths();
				// Example: four thumbnail paths and an uncleared tutorial with two asset paths
				// give 6 + 4 + 2 = 12 before the list part adds its share.
				this.total += thumbnails.Length;

                // イージーチュートリアル表示中なら使うアセットを読み込む
                if(!this.Model.IsClearEasyTutorial(EasyTutorialType.Strengthen)) {
                    // PlayEasyTutorialIfNeed uses the same clear check to decide whether to show
                    // this tutorial.
                    var paths = this.Model.GetEasyTutorialAssetPaths(EasyTutorialType.Strengthen);
                    this.total += paths.Length;
                    ResourceManager.LoadAsync(paths, ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);
                }

                ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);
                ResourceManager.LoadAsync("ui_common|card_strip_empty", ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);
				ResourceManager.LoadAsync("unit_sound", ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);
				ResourceManager.LoadAsync("ui_item", ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);
				ResourceManager.LoadAsync(thumbnails, ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);
				ResourceManager.LoadAsync("anim_strengthen", ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);

				ResourceManager.LoadAsync<GameObject>("Parts/Unit/UnitStatusParts", ScreenManager.CurrentScreen.CacheKey, _ => ++this.count);
				UnitListParts.Preload(ref this.total, () => ++this.count);
			}
		}

		#endregion Preload

		#region Private Members

		/// <summary>
		/// Tab page numbers are cast straight to this enum, so page 0 is Strengthen and page 1 is
		/// Evolution; None marks that no page has been applied yet.
		/// </summary>
		private enum ViewMode
		{
			None = -1,
			Strengthen = 0,
			Evolution = 1,
		}

		#endregion Private Members

		#region Editor Members

		[SerializeField]
		private BasicTab menuTab;
		[SerializeField]
		private Transform unitStatusRoot;
		[SerializeField]
		private UnitStatusEvolutionParts unitStatusEvolutionParts;
		[SerializeField]
		private Transform unitListRoot;
		[SerializeField]
		private UnitStrengthenParts unitStrengthenParts;
		[SerializeField]
		private UnitEvolutionParts unitEvolutionParts;
		[SerializeField]
		private BasicText informationText;
		[SerializeField]
		private GameObject baseChangeButton;	// ベースカード解除ボタンの親オブジェクト
		[SerializeField]
		private BasicButton backButton;

		#endregion Editor Members

		#region Private Members

		private UnitStrengthenModel model;

		/// <summary>
		/// When true, the back button returns to the Unit scene instead of popping the screen
		/// stack.
		/// </summary>
		private bool isDirectMove;

		private ViewMode viewMode;

		private UnitStatusParts unitStatusParts;

		/// <summary>
		/// Set while a unit list is open. Strengthen mode clears it when the list closes, and
		/// UpdateUnitListInfoLabel does nothing while it is null.
		/// </summary>
		private UnitListParts unitListParts;

		#endregion Private Members

		// The editor wired the menu tab's page change to OnChangeStrengthenMenu and the back button to OnClickBack.
		void Awake() { menuTab.ChangePageHandler.AddListener(OnChangeStrengthenMenu); backButton.ClickHandler.AddListener(OnClickBack); }

		#region BaseScreen Overrides

		public override void OnPreactive()
		{
			// The cast expects a UnitStrengthenScreen.Preload; its model and direct-move flag are
			// copied before Initialize uses them.
			var preload = base.Preload as Preload;
            this.model = preload.Model;
			this.isDirectMove = preload.IsDirectMove;

			this.Initialize();

			// リソースからBGを読み込む
			ScreenManager.AddBackground("bg001|bg_blur", this.CacheKey);
		}

		public override void OnActive()
		{
			// The panel is reset to the model's initial base card every time the screen becomes
			// active, before any easy tutorial is shown.
			this.unitStatusParts.Initialize(this.model.InitBaseCard);

            this.PlayEasyTutorialIfNeed(EasyTutorialType.Strengthen);
		}

		public override void OnDisactive()
		{
			if (this.unitListParts != null)
			{
				// The list is disposed, the status panel pooled and any intercept released before
				// the card caches are unloaded.
				this.unitListParts.Dispose();
			}
			this.unitListParts = null;

			if (this.unitStatusParts != null)
			{
				ResourceManager.ReturnRecyclePool(this.unitStatusParts.gameObject);
			}
			this.unitStatusParts = null;

			ScreenManager.ReleaseIntercept();

			// スクリーン専用キャッシュを解放する
			ResourceManager.UnloadCache(ResourceCacheKey.UnitCard);
			ResourceManager.UnloadCache(ResourceCacheKey.StrengthenUnit);
		}

		#endregion BaseScreen Overrides

		#region Editor Event Methods

		/// <summary>
		/// 画面切替ボタンが押された場合の処理
		/// </summary>
		/// <param name="pageNo">ページ番号</param>
		public void OnChangeStrengthenMenu(int pageNo)
		{
			if (this.model == null)
			{
				return; // MonoBehaviour の方が先にインスタンスを作るのでこうするしかなかった。
			}

			// True only on the first call from Initialize, so that call keeps the card Initialize
			// put on the panel instead of replacing it with InitBaseCard.
			var dontUpdateISViewMode = (this.viewMode == ViewMode.None);

			var newViewMode = (ViewMode)pageNo;
			// Reselecting the current page does nothing.
			if (this.viewMode == newViewMode)
			{
				return;
			}

			// An open list belongs to the previous page, so it is closed immediately before the
			// parts switch.
			if (this.unitListParts != null)
			{
				this.unitListParts.CloseImmediate();
				this.unitListParts = null;
			}

			ScreenManager.ReleaseIntercept();

			this.viewMode = newViewMode;
			var isStrengthen = (this.viewMode == ViewMode.Strengthen);

			this.model.ChangeStrengthenType(isStrengthen ? UnitStrengthenModel.StrengthenType.StrengthenByCard : UnitStrengthenModel.StrengthenType.Evolution);
			this.informationText.text = this.model.InformationText;

			this.unitStatusParts.gameObject.SetActive(isStrengthen);
			this.unitStatusEvolutionParts.gameObject.SetActive(!isStrengthen);

			if (!dontUpdateISViewMode)
			{
				this.unitStatusParts.Initialize(this.model.InitBaseCard);
			}

			// The base change button, and below it the strengthen parts, appear only on the
			// strengthen page once an initial base card exists.
			this.baseChangeButton.SetActive(isStrengthen && !this.model.InitBaseCard.IsEmpty);
			if (isStrengthen)
			{
				this.unitStrengthenParts.Initialize(this.model, this.unitStatusParts, this.ShowUnitList, this.OnClickBaseChange);
				this.unitStrengthenParts.UpdateConsumeCoin();
			}
			else
			{
				// After an evolution the callback clears the evolution panel, refreshes the open
				// list so that the base card shows its new state, and updates the header.
				this.unitEvolutionParts.Initialize(this.model, () =>
				{
					this.UpdateUnitStatusEvolution(this.model.EmptyCard);
					this.unitListParts.Refresh(); // ベースカードの情報を更新する
					ScreenManager.UpdateHeader();
				});

				// The evolution page opens straight into base card selection.
				this.OnClickBaseChange();
			}

			this.unitStrengthenParts.gameObject.SetActive(isStrengthen && !this.model.InitBaseCard.IsEmpty);
			this.unitEvolutionParts.gameObject.SetActive(!isStrengthen);
		}

		/// <summary>
		/// ベースカードを変更するボタンが押された場合
		/// </summary>
		public void OnClickBaseChange()
		{
			List<UnitListInfo> currentSelectCards = null;
			// A set, non-empty base card is passed as the preselection; otherwise the list opens
			// with nothing selected.
			if(this.model.SelectedBaseCard != null && !this.model.SelectedBaseCard.IsEmpty) {
				currentSelectCards = new List<UnitListInfo>() { this.model.SelectedBaseCard };
			}
			// Every base selection passes validation. The info label is updated afterwards because
			// ShowUnitList has just assigned the list it writes to.
			this.ShowUnitList(
				true,
				currentSelectCards,
				this.OnSelectBaseCard,
				(unitInfo) => true,
				this.OnDecidedBaseCard);

			this.UpdateUnitListInfoLabel(this.model.SelectedBaseCard);
		}

		/// <summary>
		/// 「もどる」ボタンが押された場合
		/// </summary>
		public void OnClickBack()
		{
			if (this.isDirectMove)
			{
				// 呼び出し元に戻る
				SceneManager.MoveScene(SceneName.Unit, null, true);
			}
			else
			{
				ScreenManager.BackScreen();
			}
		}

		#endregion Editor Event Methods

		#region Private Methods

		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize()
		{
			// 生成済みのものを使いたいので、resource から取ってくる
			var origUnitStatusParts = ResourceManager.GetSync<GameObject>("Parts/Unit/UnitStatusParts", this.CacheKey);
			var unitStatusPartsObj = origUnitStatusParts.transform;
			unitStatusPartsObj.SetParent(unitStatusRoot, false);
			unitStatusPartsObj.localScale = Vector3.one;
			unitStatusPartsObj.localRotation = Quaternion.identity;
			(unitStatusPartsObj as RectTransform).anchoredPosition = Vector2.zero;
			this.unitStatusParts = origUnitStatusParts.GetComponent<UnitStatusParts>();
			this.unitStatusParts.Initialize(this.model.SelectedBaseCard ?? this.model.EmptyCard);

			// Starting from None makes page 0 differ from the current mode, so the call below
			// builds the strengthen page instead of returning early.
			this.viewMode = ViewMode.None;
			this.OnChangeStrengthenMenu(0);
			menuTab.SetActive(0, true);
			this.unitStrengthenParts.UpdateConsumeCoin();
		}

		/// <summary>
		/// 強化するベースカードを選択
		/// </summary>
		/// <param name="selectedCards">選択状態にするカード(ベースカードは一枚)</param>
		private void OnSelectBaseCard(List<UnitListInfo> selectedCards)
		{
			// Only a list of exactly one card counts as a selection. A null, empty or longer list
			// clears the base card and shows the empty card.
			var selected = selectedCards != null && selectedCards.Count == 1 ? selectedCards[0] : null;
			this.model.SelectBaseCard(selected);
			this.UpdateUnitListInfoLabel(selected);

			var selectedCard = (selected == null) ? this.model.EmptyCard : selected;
			// Strengthen only previews the card until the list's decide step saves it, while
			// evolution saves it at once.
			if (this.viewMode == ViewMode.Strengthen)
			{
				this.unitStatusParts.Initialize(selectedCard);
			}
			else
			{
				//--- 進化の場合は仮ではなくそのままセットしてしまって問題ない
				this.model.SaveBaseCard();
			}
		}

		/// <summary>
		/// 強化するベースカードを決定
		/// </summary>
		private void OnDecidedBaseCard()
		{
			// Deciding in evolution runs the evolution itself; in strengthen it commits the
			// previewed base card.
			if(this.viewMode == ViewMode.Evolution) {
				this.unitEvolutionParts.OnClickEvolution();
			}else{
				this.model.SaveBaseCard();
			}
		}

		/// <summary>
		/// UnitListInfo で書き出す情報を指定する
		/// </summary>
		private void UpdateUnitListInfoLabel(UnitListInfo baseCard)
		{
			if (this.unitListParts == null)
			{
				return;
			}

			// The dry run for the candidate base card supplies the coin text shown in the list's
			// info line.
			var info = this.model.ExecuteBaseCardDryrun(baseCard);
			var nowSelectedCountText = info.CoinText;
			this.unitListParts.UpdateInfoText(this.model.UnitCount, nowSelectedCountText, string.Empty);

			if (this.viewMode == ViewMode.Evolution)
			{
				// The cast assumes the dry run returns a UnitEvolutionResultInfo while the model
				// is in evolution mode; a null card is shown as the empty card.
				this.unitStatusEvolutionParts.Initialize(baseCard ?? this.model.EmptyCard, this.model.GetEvolutionItems(), ((UnitEvolutionResultInfo)info).NotEnoughLvMessage);
			}
		}

		/// <summary>
		/// ユニットリストを開く
		/// </summary>
		/// <param name="isBaseCard">ベースカードを選択するか、素材を選択するか</param>
		/// <param name="onSelectedCards">カードが選択されるたびに呼ばれるコールバック</param>
		/// <param name="onValidate">検証用コールバック</param>
		/// <param name="onDecide">決定時に呼ばれるコールバック</param>
		/// <param name="onClosed">閉じる際に呼ばれるコールバック</param>
		private UnitListParts ShowUnitList(bool isBaseCard, List<UnitListInfo> currentSelectCards, Action<List<UnitListInfo>> onSelectedCards, Predicate<List<UnitListInfo>> onValidate, Action onDecide, Action onClosed = null)
		{
			var origUnitListParts = ResourceManager.GetSync<GameObject>("Parts/Unit/UnitListParts", ScreenManager.CurrentScreen.CacheKey);
			// The main content for the current page is captured now, so the close callback
			// re-shows the page that opened the list.
			var mainParts = this.viewMode == ViewMode.Strengthen ? (IUnitStrengthenMainContentParts)this.unitStrengthenParts : (IUnitStrengthenMainContentParts)this.unitEvolutionParts;
			this.unitListParts = origUnitListParts.GetComponent<UnitListParts>();
			// Feed selection is the default; base selection picks the strengthen or evolution
			// variant from the current page.
			var mode = UnitListParts.ViewMode.StrengthenFeedCard;
			if (isBaseCard)
			{
				mode = this.viewMode == ViewMode.Strengthen ? UnitListParts.ViewMode.StrengthenBaseCard : UnitListParts.ViewMode.EvolutionBaseCard;
			}
			this.unitListParts.Initialize
			(
				this.unitListRoot,
				this.model.SelectConditionInfo,
				_ => this.model.GetCardList(isBaseCard),
				mode,
				currentSelectCards,
				onSelectCard: onSelectedCards,
				onValidate: onValidate,
				onDecide: onDecide,
				onClosed: () => {
					// The caller's close callback runs after the main content is shown again.
					mainParts.SetActive(true);
					onClosed.SafeInvoke();

					// 強化の場合
					if (this.viewMode == ViewMode.Strengthen)
					{
						// ユニットリスト初期化
						this.unitListParts = null;

						// ベース変更ボタンを表示
						this.baseChangeButton.SetActive(true);

						// ステータス更新
						// 素材選択時は、ベースカードでステータスを更新する
						if (!isBaseCard)
						{
							// After feed selection the base card is passed back through
							// OnSelectBaseCard as a one-card list, which selects it again and
							// redraws the status panel.
							this.OnSelectBaseCard(new List<UnitListInfo> { this.model.SelectedBaseCard });
						}

						// The strengthen buttons and coin cost are recalculated for the new feed
						// or base selection.
						this.unitStrengthenParts.UpdateStrengthenButtons();
						this.unitStrengthenParts.UpdateConsumeCoin();
					}
				}
			);

			// Strengthen opens the list with Open and hides the main content in its callback.
			// Evolution opens it at once and fills it one frame later.
			if (this.viewMode == ViewMode.Strengthen)
			{
				this.unitListParts.Open(() => mainParts.SetActive(false));
			}
			else
			{
				this.unitListParts.OpenImmediate();
				this.StartCoroutine(this.PopulateUnitList());
			}

			// The base change button stays hidden while any list is open, and strengthen shows it
			// again on close.
			this.baseChangeButton.SetActive(false);

			return this.unitListParts;
		}

        private void PlayEasyTutorialIfNeed(EasyTutorialType tutorialType)
        {
            if (this.model.IsClearEasyTutorial(tutorialType))
            {
                return;
            }

            // イージーチュートリアルを表示する
            EasyTutorialParts.Create(this.model.GetEasyTutorial(tutorialType), () =>
            {
                // When the tutorial callback fires, the clear is reported to the model, and the
                // loading indicator stays up until the model calls back.
                ScreenManager.ShowLoadingIndicator(true);
                this.model.EasyTutorialClear(tutorialType, ScreenManager.HideLoadingIndicator);
            });
        }

		/// <summary>
		/// 次のフレームで Populate する
		/// </summary>
		/// <returns>未使用</returns>
		private IEnumerator PopulateUnitList()
		{
			// Used only on the evolution path, right after OpenImmediate.
			yield return null;
			this.unitListParts.PopulateList();
		}

		/// <summary>
		/// 進化用ステータス表示を更新する
		/// </summary>
		/// <param name="cardInfo">表示するカード</param>
		private void UpdateUnitStatusEvolution(CardStatusInfo cardInfo)
		{
			// An empty card gets an empty message. Otherwise the message comes from an evolution
			// dry run with a null argument, cast to UnitEvolutionResultInfo.
			this.unitStatusEvolutionParts.Initialize(cardInfo, this.model.GetEvolutionItems(), cardInfo.IsEmpty ? string.Empty : ((UnitEvolutionResultInfo)this.model.ExecuteEvolutionDryrun(null)).NotEnoughLvMessage);
		}

		#endregion Private Methods
	}
}
