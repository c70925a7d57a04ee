/*
 * Shows a scrollable grid of units as a selectable list, with its behaviour set by a ViewMode flag
 * value. Initialize takes the mode, a function that produces the list, and callbacks. It builds a
 * CellProvider that hands out pooled cell objects and routes each cell tap back to OnSelectedCard.
 * The selection is kept in selectedCards and in each entry's Index value, where 0 means unselected
 * and 1, 2, 3... give the selection order. Callers then show the list with PopulateList, Open or
 * OpenImmediate, and the object goes back to the recycle pool through Close, Dispose or
 * CloseImmediate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
    /// <summary>
    /// ユニット一覧パーツ
    /// </summary>
    public class UnitListParts : MonoBehaviour
    {
        /// <summary>
        /// The combined values are masks. The Is... properties test for any shared bit, so
        /// DeckEdit, which contains Simple, counts as both single-select and screen mode. The text
        /// and button setup mostly compare with ==, so a combined value matches only its own
        /// branch.
        /// </summary>
        [Flags]
        public enum ViewMode
        {
            Simple              = 1 << 0,   // 単純な一覧
            Sell                = 1 << 1,   // 売却(汎用(消費)カード選択)
            StrengthenBaseCard  = 1 << 2,   // 強化＞強化するカードを選択(強化対象カード選択)
            EvolutionBaseCard   = 1 << 3,   // 進化＞進化させるカードを選択(進化対象カード選択)
            StrengthenFeedCard  = 1 << 4,   // 強化＞強化に使用するカードを選択(消費カード選択)
            DeckUnit            = 1 << 5,   // ユニットリストから単体指定

            SingleSelectMode = Simple | StrengthenBaseCard | EvolutionBaseCard,   // 単体選択のモード 
            ScreenMode = Simple | Sell | EvolutionBaseCard,   // 画面のモード 
                
            DeckEdit     = Simple | StrengthenBaseCard | EvolutionBaseCard | DeckUnit,

            /// <summary>
            /// Any mode sharing a bit with this mask (Simple, EvolutionBaseCard, DeckEdit) hides
            /// the cancel button and makes CancelSelect do nothing.
            /// </summary>
            HideCancel = Simple | EvolutionBaseCard
        }

        /// <summary>
        /// 一覧のセルプロバイダー
        /// </summary>
        private class CellProvider : ICellProvider
        {
            private static readonly Vector2 CellSize = new Vector2(106.0f, 106.0f);
            private readonly bool isSingleSelect;
            private readonly bool isActiveInDeck;
            private readonly Action onSelectRemove;
            /// <summary>
            /// GetCell and ReturnCell reassign this as remove cells subscribe and unsubscribe.
            /// Because delegates are immutable, only cells reset after the += receive the combined
            /// callback.
            /// </summary>
            private Action<UnitListInfo> onSelectedCard = null;

            private List<UnitListInfo> infoList;
            
            public CellProvider(bool isSingleSelect, bool isActiveInDeck, List<UnitListInfo> infoList, Action<UnitListInfo> onSelectedCard, Action onSelectRemove)
            {
                this.isSingleSelect = isSingleSelect;
                this.isActiveInDeck = isActiveInDeck;
                this.infoList = infoList;
                this.onSelectedCard = onSelectedCard;
                this.onSelectRemove = onSelectRemove;
            }

            /// <summary>
            /// When the remove button is active it takes an extra slot at index 0, so 10 units give
            /// a length of 11.
            /// </summary>
            public int Len
            {
                get { return IsActiveRemoveButton ? infoList.Count + 1 : infoList.Count; }
            }

            public Vector2 Size
            {
                get { return CellSize; }
            }

            public bool IsActiveRemoveButton
            {
                get;
                set;
            }

            public bool IsEnableRemoveButton
            {
                get;
                set;
            }
            
            public bool IsSelectedRemoveButton
            {
                get;
                set;
            }

            public void UpdateInfoList(List<UnitListInfo> infoList)
            {
                this.infoList = infoList;
            }

            public RectTransform GetCell(int index)
            {
                // An index out of range gives null rather than throwing.
                if (index < 0 || Len <= index)
                {
                    return null;
                }
                
                if (IsActiveRemoveButton && index == 0)
                {
                    var obj = ResourceManager.GetSync<GameObject>("Parts/Unit/UnitListRemoveCellParts", ScreenManager.CurrentScreen.CacheKey);
                    var partsComponent = obj.GetComponent<UnitListRemoveCellParts>();
                    partsComponent.ResetView(onSelectRemove, IsEnableRemoveButton, IsSelectedRemoveButton);
                    // Card taps made through cells reset after this line also reach this remove
                    // cell's UnSelected, which clears its selected frame; ReturnCell undoes the
                    // subscription.
                    onSelectedCard += partsComponent.UnSelected;

                    return partsComponent.CachedRectTransform;
                }
                else
                {
                    var obj = ResourceManager.GetSync<GameObject>("Parts/Unit/UnitListCellParts", ScreenManager.CurrentScreen.CacheKey);
                    var partsComponent = obj.GetComponent<UnitListCellParts>();
                    // With the remove button present every unit shifts back by one, so grid index
                    // 3 shows infoList[2].
                    partsComponent.ResetView(infoList[IsActiveRemoveButton ? index - 1 : index], isSingleSelect, isActiveInDeck, onSelectedCard);

                    return partsComponent.CachedRectTransform;
                }
            }

            public void ReturnCell(GameObject cell)
            {
                // A returned cell may be either cell type, so both components are looked up and
                // whichever exists is cleared before pooling.
                UnitListCellParts partsComponent = cell.GetComponent<UnitListCellParts>();
                if (partsComponent != null)
                {
                    partsComponent.Clear();
                }

                UnitListRemoveCellParts removeCellParts = cell.GetComponent<UnitListRemoveCellParts>();
                if (removeCellParts != null)
                {
                    onSelectedCard -= removeCellParts.UnSelected;
                    removeCellParts.Clear();
                }
                
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
        
        [SerializeField]
        private BasicGridList thumbnailList;
        [SerializeField]
        private GameObject infoRoot;
        [SerializeField]
        private BasicButton decideButton;
        [SerializeField]
        private BasicButton saveButton;
        [SerializeField]
        private BasicText decideButtonLabel;
        [SerializeField]
        private BasicButton cancelButton;
        [SerializeField]
        private BasicText cancelButtonLabel;
        [SerializeField]
        private BasicText infoText1;
        [SerializeField]
        private BasicText infoText2;
        [SerializeField]
        private BasicText unitCountText;
        
        private CanvasGroup cachedCanvasGroup = null;
        private ViewMode viewMode = ViewMode.Simple;

        private UnitSelectConditionInfo selectConditionInfo = null;
        /// <summary>
        /// Copy of the caller's selection taken in Initialize. CancelSelect sends it back in
        /// non-Sell modes, and EvolutionBaseCard enables its decide button only when this list is
        /// non-empty.
        /// </summary>
        private List<UnitListInfo> currenSelectedCard = null;
        /// <summary>
        /// The selection, ordered by Index; OnSelectedCard renumbers entries so that position i
        /// holds Index i + 1.
        /// </summary>
        private List<UnitListInfo> selectedCards = null;
        private Action<List<UnitListInfo>> onSelectCard = null;
        private Predicate<List<UnitListInfo>> onValidate = null;
        private Func<UnitSelectConditionInfo, List<UnitListInfo>> onRefreshList = null;
        private Action onDecide = null;
        private Action onClosed = null;
        private Action onSave = null;

        private CellProvider provider = null;

        private CanvasGroup CachedCanvasGroup
        {
            get { return cachedCanvasGroup ?? (cachedCanvasGroup = GetComponent<CanvasGroup>()); }
        }
        
        /// <summary>
        /// True for Simple, StrengthenBaseCard, EvolutionBaseCard and DeckEdit; Sell and
        /// StrengthenFeedCard select several cards.
        /// </summary>
        private bool IsSingleMode
        {
            get
            {
                return 0 != (ViewMode.SingleSelectMode & viewMode);
            }
        }

        /// <summary>
        /// True for every mode without the Simple bit, so it is false for Simple and DeckEdit; each
        /// cell receives this value when the provider is built.
        /// </summary>
        private bool IsActiveInDeck
        {
            get
            {
                return 0 == (ViewMode.Simple & viewMode);
            }
        }
        
        /// <summary>
        /// Screen modes (Simple, Sell, EvolutionBaseCard, DeckEdit) stay up after decide or cancel.
        /// Close and Open do nothing for them, and OpenImmediate is how they are shown.
        /// </summary>
        private bool IsScreenMode
        {
            get
            {
                return 0 != (ViewMode.ScreenMode & viewMode);
            }
        }

        [SerializeField]
        private BasicButton sortButton;

        void Awake()
        {
            // The editor wired each button to its OnClick handler.
            decideButton.ClickHandler.AddListener(OnClickDecide); cancelButton.ClickHandler.AddListener(OnClickCancel);
            saveButton.ClickHandler.AddListener(OnClickSave); sortButton.ClickHandler.AddListener(OnClickSort);
        }

        /// <summary>
        /// Adds 4 to total, one for each load started here, and each load calls callback when it
        /// completes, so a caller can count callbacks against total.
        /// </summary>
        public static void Preload(ref int total, Action callback)
        {
            total += 4;
            ResourceManager.LoadAsync<GameObject>("Parts/Unit/UnitListParts", ScreenManager.CurrentScreen.CacheKey, _ => callback.SafeInvoke());
            ResourceManager.LoadAsync<GameObject>("Parts/Unit/UnitListCellParts", ScreenManager.CurrentScreen.CacheKey, _ => callback.SafeInvoke());
            ResourceManager.LoadAsync<GameObject>("Parts/Common/CardFilterParts", ScreenManager.CurrentScreen.CacheKey, _ => callback.SafeInvoke());
            ResourceManager.LoadAsync<GameObject>("Parts/Common/CardSortParts", ScreenManager.CurrentScreen.CacheKey, _ => callback.SafeInvoke());
        }

        public void Initialize(Transform parent, UnitSelectConditionInfo selectConditionInfo, 
            Func<UnitSelectConditionInfo, List<UnitListInfo>> onRefreshList, ViewMode viewMode, List<UnitListInfo> currenSelectedCard,
            Action<List<UnitListInfo>> onSelectCard, Predicate<List<UnitListInfo>> onValidate,
            Action onDecide = null, Action onClosed = null, Action onSave = null, Action onSelectRemove = null)
        {
            // The panel starts invisible and stays so until Open or OpenImmediate sets alpha to 1.
            CachedCanvasGroup.alpha = 0.0f;
            var thisTransform = (transform as RectTransform);
            thisTransform.SetParent(parent, false);
            thisTransform.localScale = Vector3.one;
            thisTransform.localRotation = Quaternion.identity;
            thisTransform.anchoredPosition = Vector2.zero;
            thisTransform.sizeDelta = (parent as RectTransform).sizeDelta;
            thisTransform.FitParentRectAnchor(parent);
            
            this.selectConditionInfo = selectConditionInfo;
            this.viewMode = viewMode;
            this.onSelectCard = onSelectCard;
            this.onValidate = onValidate;
            this.onRefreshList = onRefreshList;
            this.onDecide = onDecide;
            this.onClosed = onClosed;
            this.onSave = onSave;
            // Copies the list so later changes to the caller's list do not alter what cancel
            // restores; the entries themselves are shared.
            this.currenSelectedCard = currenSelectedCard == null ? null : new List<UnitListInfo>(currenSelectedCard);

            var infoList = onRefreshList.SafeInvoke(selectConditionInfo);
            // Entries that already carry a positive Index are taken as preselected and ordered by
            // it; Index values 0, 2, 1 give [the entry with 1, the entry with 2].
            selectedCards = new List<UnitListInfo>(infoList.Where(u => 0 < u.Index.Value).OrderBy(u => u.Index.Value));
            // IsSingleMode and IsActiveInDeck are read only once here, so the provider keeps the
            // flags of the mode given to this call.
            provider = new CellProvider(IsSingleMode, IsActiveInDeck, infoList, OnSelectedCard, onSelectRemove);
            thumbnailList.Provider = provider;
            infoRoot.SetActive(viewMode != ViewMode.Simple);
            thumbnailList.Padding.bottom = (viewMode != ViewMode.Simple) ? 100 : 20;
            InitializeInfoTexts();
            InitializeButtons();
        }
        
        public void PopulateList()
        {
            // Populates from the first item and resets the vertical position to 1.0, the top in
            // Unity scroll views.
            thumbnailList.Populate(0);
            thumbnailList.verticalNormalizedPosition = 1.0f;
        }
                
        public void Open(Action onOpend)
        {
            // Screen modes return here without calling onOpend, since OpenImmediate is used to
            // show them.
            if (IsScreenMode)
            {
                return;
            }
            StartOpenAnimation(onOpend);
        }

        public void OpenImmediate()
        {
            if (!IsScreenMode)
            {
                return;
            }
            CachedCanvasGroup.alpha = 1.0f;
        }

        public void CloseImmediate()
        {
            // Simple and Sell return here. EvolutionBaseCard, DeckEdit (which has the
            // EvolutionBaseCard bit) and non-screen modes go on to cancel and dispose.
            if ((viewMode & ViewMode.EvolutionBaseCard) == 0 && IsScreenMode)
            {
                return;
            }
            
            // For modes in HideCancel this is a no-op, so only StrengthenBaseCard and
            // StrengthenFeedCard report the restored selection here.
            CancelSelect();
            Dispose();
        }
        
        public void Dispose()
        {
            // Unlike Close, this ignores the mode and does not call onClosed.
            CachedCanvasGroup.alpha = 0.0f;
            thumbnailList.Clear();
            thumbnailList.Provider = null;
            ResourceManager.ReturnRecyclePool(gameObject);
        }
        
        public void OnClickDecide()
        {
            // Only the exact Simple value is ignored; DeckEdit passes, although InitializeButtons
            // hides its decide button.
            if (viewMode == ViewMode.Simple)
            {
                return;
            }
            
            onDecide.SafeInvoke();
            
            if (!IsScreenMode)
            {
                Close();
            }
        }

        public void OnClickCancel()
        {
            CancelSelect();
            
            if (!IsScreenMode)
            {
                Close();
            }
        }

        public void OnClickSave()
        {
            // この機能はデッキ編集のときしか見えないのでガード
            if (viewMode != ViewMode.DeckEdit)
            {
                return;
            }

            onSave.SafeInvoke();
        }

        public void OnClickSort()
        {
            // Passes the condition's filter and sort objects together with Refresh, which rebuilds
            // the list through onRefreshList using selectConditionInfo.
            CardFilterAndSortParts.Show(selectConditionInfo.FilterInfo, selectConditionInfo.SortInfo, Refresh);
        }
        
        public void UpdateInfoText(string unitCountText, string infoText1, string infoText2)
        {
            this.unitCountText.text = unitCountText;
            this.infoText1.text = infoText1;
            this.infoText2.text = infoText2;
        }
        
        public void Refresh()
        {
            // Modes with the EvolutionBaseCard bit drop the stored selection, so in
            // EvolutionBaseCard the decide button is disabled again by InitializeButtons below.
            if ((viewMode & ViewMode.EvolutionBaseCard) != 0)
            {
                currenSelectedCard = null;
            }
            
            // Cells go back to the pool before the provider's list is replaced. A selection
            // carries over only where the new entries hold positive Index values.
            thumbnailList.Clear();
            var infoList = onRefreshList.SafeInvoke(selectConditionInfo);
            selectedCards = new List<UnitListInfo>(infoList.Where(u => 0 < u.Index.Value).OrderBy(u => u.Index.Value));
            provider.UpdateInfoList(infoList);
            PopulateList();
            InitializeInfoTexts();
            InitializeButtons();
        }

        public void Refresh(bool isRemoveButton, bool isEnableRemoveButton = true, bool isSelectedRemoveButton = false)
        {
            // The flags are set before Refresh because Len and GetCell read them while the list is
            // repopulated.
            provider.IsActiveRemoveButton = isRemoveButton; 
            provider.IsEnableRemoveButton = isEnableRemoveButton; 
            provider.IsSelectedRemoveButton = isSelectedRemoveButton;
            Refresh();
        }
        
        private void InitializeInfoTexts()
        {
            // These are exact comparisons: the count is shown for Simple, Sell and DeckEdit, the
            // first info line for every mode except Simple, and the second only for Sell.
            unitCountText.transform.parent.gameObject.SetActive(viewMode == ViewMode.Simple || viewMode == ViewMode.Sell || viewMode == ViewMode.DeckEdit);
            infoText1.gameObject.SetActive(viewMode != ViewMode.Simple);
            infoText2.gameObject.SetActive(viewMode == ViewMode.Sell);
        }
        
        private void InitializeButtons()
        {
            // Mask-based defaults; the branches below can override them, as DeckEdit hides decide
            // again.
            decideButton.gameObject.SetActive(viewMode != ViewMode.Simple);
            cancelButton.gameObject.SetActive(0 == (viewMode & ViewMode.HideCancel));
            saveButton.gameObject.SetActive(viewMode == ViewMode.DeckEdit);

            if (viewMode == ViewMode.Simple)
            {
                return;
            }
            
            if (viewMode == ViewMode.Sell)
            {
                decideButton.IsGray = false;
                decideButton.CachedGraphicColorGroup.OverwriteGraphicInfo();
                cancelButton.IsGray = false;
                cancelButton.CachedGraphicColorGroup.OverwriteGraphicInfo();
                decideButtonLabel.DicKey = "UI_BUTTON_UNIT_SELL";
                cancelButtonLabel.DicKey = "UI_BUTTON_RESET";

                // Sell starts with decide and reset disabled. OnSelectedCard enables both once a
                // card is selected, and CancelSelect disables them again.
                const bool isActive = false;
                decideButton.IsEnabled = isActive;
                decideButton.IsGray = !isActive;
                cancelButton.IsEnabled = isActive;
                cancelButton.IsGray = !isActive;
            }
            else if (viewMode == ViewMode.DeckEdit)
            {
                decideButton.gameObject.SetActive(false);
                cancelButton.gameObject.SetActive(false);
            }
            else if (viewMode == ViewMode.EvolutionBaseCard)
            {
                decideButton.IsGray = false;
                decideButton.CachedGraphicColorGroup.OverwriteGraphicInfo();
                decideButtonLabel.DicKey = "UI_BUTTON_CONFIRM";
                // Confirm is enabled only when Initialize was given a non-empty selection and
                // Refresh has not dropped it.
                var isActive = currenSelectedCard != null && 0 < currenSelectedCard.Count;
                decideButton.IsEnabled = isActive;
                decideButton.IsGray = !isActive;
            }
            else
            {
                decideButton.IsGray = false;
                decideButton.CachedGraphicColorGroup.OverwriteGraphicInfo();
                cancelButton.IsGray = false;
                cancelButton.CachedGraphicColorGroup.OverwriteGraphicInfo();
                decideButtonLabel.DicKey = "UI_BUTTON_OK";
                cancelButtonLabel.DicKey = "UI_BUTTON_CANCEL";

                // StrengthenBaseCard, StrengthenFeedCard and any other combination reach this
                // branch. StrengthenBaseCard needs exactly one selected card, StrengthenFeedCard
                // is always enabled, and anything else is disabled.
                var isActive = (viewMode == ViewMode.StrengthenBaseCard && null != selectedCards && 1 == selectedCards.Count) || viewMode == ViewMode.StrengthenFeedCard;
                decideButton.IsEnabled = isActive;
                decideButton.IsGray = !isActive;
                cancelButton.IsEnabled = isActive;
                cancelButton.IsGray = !isActive;
            }
        }
        
        private void StartOpenAnimation(Action onOpend)
        {
            // No animation runs. The panel is shown at once, onOpend is called, and the grid is
            // then cleared and populated.
            CachedCanvasGroup.alpha = 1.0f;
            onOpend.SafeInvoke();
            thumbnailList.Clear();
            PopulateList();
        }

        private void Close()
        {
            // Screen modes stay up; only non-screen modes pool this object and call onClosed.
            if (IsScreenMode)
            {
                return;
            }
            thumbnailList.Clear();
            thumbnailList.Provider = null;
            ResourceManager.ReturnRecyclePool(gameObject);
            onClosed.SafeInvoke();
        }

        private void OnSelectedCard(UnitListInfo selectedCard)
        {
            if (IsSingleMode)
            {
                UpdateSingleSelect(selectedCard);

                if (viewMode == ViewMode.StrengthenBaseCard || viewMode == ViewMode.EvolutionBaseCard)
                {
                    // Both buttons follow whether exactly one card is now selected, so tapping the
                    // selected card again clears it and disables them.
                    var isActive = selectedCards.Count == 1;
                    decideButton.IsEnabled = isActive;
                    decideButton.IsGray = !isActive;
                    cancelButton.IsEnabled = isActive;
                    cancelButton.IsGray = !isActive;
                }
            }
            else
            {
                // Cards are matched by Id, not by reference.
                int findIndex = selectedCards.FindIndex(c => c.Id == selectedCard.Id);
                if (-1 < findIndex)
                {
                    // Removing a card renumbers the ones after it: with A=1, B=2, C=3, tapping B
                    // gives B=0 and C=2, leaving [A, C].
                    selectedCard.Index.Value = 0;
                    selectedCards.RemoveAt(findIndex);
                    for (int i = findIndex; i < selectedCards.Count; i++)
                    {
                        selectedCards[i].Index.Value = i + 1;
                    }
                }
                else
                {
                    // A new card takes the next number (3 when two are selected), and onValidate
                    // checks the list with that card already included.
                    selectedCard.Index.Value = selectedCards.Count + 1; 
                    selectedCards.Add(selectedCard);

                    // Validate チェック
                    if (null != onValidate && !onValidate(selectedCards))
                    {
                        // A rejected card is reverted, and the method returns without updating the
                        // Sell buttons or calling onSelectCard.
                        selectedCard.Index.Value = 0; 
                        selectedCards.RemoveAt(selectedCards.Count - 1);
                        return;
                    }
                }
                
                if (viewMode == ViewMode.Sell)
                {
                    var isActive = selectedCards != null && 0 < selectedCards.Count;
                    decideButton.IsEnabled = isActive;
                    decideButton.IsGray = !isActive;
                    cancelButton.IsEnabled = isActive;
                    cancelButton.IsGray = !isActive;
                }

                // The callback receives selectedCards itself, not a copy, so it sees later changes
                // to the list.
                onSelectCard.SafeInvoke(selectedCards);
            }
        }

        private void UpdateSingleSelect(UnitListInfo clickedCard)
        {
            if (selectedCards.Count == 0)
            {
                // 未選択
                selectedCards.Add(clickedCard);
                // The first pick goes to position 0 with Index 1.
                clickedCard.Index.Value = selectedCards.Count;
                onSelectCard.SafeInvoke(selectedCards);
            }
            else
            {
                // 選択済み
                selectedCards[0].Index.Value = 0;
                // In both cases the previous card is unmarked first. A card with the same Id
                // toggles off; any other card replaces it with Index set to Count, which is 1 when
                // one card is selected.
                if (selectedCards[0].Id == clickedCard.Id)
                {
                    // 同じカードが選択肢に飛んできた場合は選択解除
                    selectedCards.Clear();
                }
                else
                {
                    // 別のカードが選択肢に飛んできた場合は選択カードを置き換えて、選択状態
                    clickedCard.Index.Value = selectedCards.Count;
                    selectedCards[0] = clickedCard;
                }
                onSelectCard.SafeInvoke(selectedCards);
            }
        }

        private void CancelSelect()
        {
            // Simple, EvolutionBaseCard and DeckEdit have no cancel, so nothing is reset for them.
            if (0 != (viewMode & ViewMode.HideCancel))
            {
                return;
            }
            
            if (viewMode == ViewMode.Sell)
            {
                // Sell clears every selection number, empties the list, disables both buttons and
                // reports the empty list.
                foreach (var card in selectedCards)
                {
                    card.Index.Value = 0;
                }
                selectedCards.Clear();
                
                const bool isActive = false;
                decideButton.IsEnabled = isActive;
                decideButton.IsGray = !isActive;
                cancelButton.IsEnabled = isActive;
                cancelButton.IsGray = !isActive;
                
                onSelectCard.SafeInvoke(selectedCards);
            }
            else
            {
                // Other modes report the copy taken in Initialize, which may be null, and leave
                // selectedCards and the entries' Index values unchanged.
                onSelectCard.SafeInvoke(currenSelectedCard);
            }
        }
    }
}
