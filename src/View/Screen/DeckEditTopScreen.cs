/*
 * Lists the player's decks in a carousel and offers whole-deck actions on the centered deck: set
 * as main, copy main, clear, recommended edit, rename, and open the member editor. The Preloader
 * creates a DeckTopModel and loads the blurred background, unit UI and every card bundle.
 * OnPreactive takes the model, and Initialize builds the carousel and subscribes UpdateView to the
 * model's selected deck index. Centering a deck writes that index, and the subscription refreshes
 * labels and button states; actions that change deck contents also rebuild the carousel.
 * OnDisactive removes every handler on the index, so the next activation starts with exactly one.
 */
using UnityEngine;

using Product.View.Model;
using Product.View.Parts;
using Product.UI.Component;

namespace Product.View.Screen
{
    public class DeckEditTopScreen : BaseScreen
    {
        [SerializeField]
        DraggableCarousel deckCell;
        [SerializeField]
        BasicText offenceText;
        [SerializeField]
        BasicText defenceText;
        [SerializeField]
        BasicText costText;
        [SerializeField]
        BasicText nameText;
        [SerializeField]
        BasicButton selectMainButton;
        [SerializeField]
        BasicText selectMainButtonText;
        [SerializeField]
        BasicButton clearDeckButton;
        [SerializeField]
        BasicButton copyDeckButton;
        [SerializeField]
        BasicButton editDeckButton;
        [SerializeField]
        BasicButton changeNameButton;
        [SerializeField]
        BasicButton recommendButton;
        [SerializeField]
        BasicButton backButton;
        [SerializeField]
        BasicButton infoButton;

        /// <summary>
        /// Chooses the back action: true moves to the Unit scene, false returns to the previous
        /// screen.
        /// </summary>
        bool isDirectMove;
        DeckTopModel model;
        /// <summary>
        /// Kept so a successful rename can close the popup; cleared after closing.
        /// </summary>
        PopupBaseParts changeNamePopup;

        public class Preloader : IPreload
        {
            public DeckTopModel Model { get; private set; }
            public bool IsDirectMove { get; private set; }

            public Preloader(bool isDirectMove)
            {
                // The model exists as soon as the preloader is built, before Load runs.
                this.Model = new DeckTopModel();
                this.IsDirectMove = isDirectMove;
            }

            int total = 0;
            int count = 0;
            public bool Done { get { return total == count; } }

            public void Load()
            {
                // Two fixed loads plus one per card bundle. The unit UI and cards go to the Unit
                // and Deck cache keys, and the background goes to the current screen's key.
                total = 2;
                count = 0;

                ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ScreenManager.CurrentScreen.CacheKey, _ => { count++; });
                ResourceManager.LoadAsync("ui_unit", ResourceCacheKey.Unit, path => { count++; });

                var cardBundles = this.Model.AllCardAssetBundlePath;
                total += cardBundles.Length;
                ResourceManager.LoadAsync(cardBundles, ResourceCacheKey.Deck, path => { count++; });
            }
        }

        void Awake()
        {
            // The editor wired each button to its handler.
            selectMainButton.ClickHandler.AddListener(OnSelectMain); clearDeckButton.ClickHandler.AddListener(OnClearDeck); copyDeckButton.ClickHandler.AddListener(OnCopyMain);
            editDeckButton.ClickHandler.AddListener(OnEditDeck); changeNameButton.ClickHandler.AddListener(OnChangeName);
            recommendButton.ClickHandler.AddListener(OnRecommandEdit); backButton.ClickHandler.AddListener(OnBackButton); infoButton.ClickHandler.AddListener(OnClickInfo);
            // Centering a deck sets the model's selected index, and the handler added in
            // Initialize redraws the view for it.
            deckCell.CenterHandler.AddListener(OnDeckCenter);
        }

        public override void OnPreactive()
        {
            base.OnPreactive();

            ScreenManager.AddBackground("bg001|bg_blur", CacheKey);

            var preload = ((Preloader)Preload);
            this.model = preload.Model;
            this.isDirectMove = preload.IsDirectMove;
            this.Initialize();
        }

        public override void OnDisactive()
        {
            base.OnDisactive();
            // Initialize adds a handler on every activation, so all handlers are removed here;
            // otherwise UpdateView would run once per stacked handler on each change.
            RemoveHandler();
        }

        public void OnDeckCenter(int index)
        {
            this.model.SelectedDeckIndex.Value = index;
        }

        public void OnSelectMain()
        {
            ScreenManager.ShowLoadingIndicator(true);
            // The indicator covers the model's request, and the view is redrawn in the callback so
            // the main-deck label and buttons match the new main deck.
            this.model.SelectMain(delegate
            {
                ScreenManager.HideLoadingIndicator();
                this.UpdateView();
            });
        }

        public void OnChangeName()
        {
            var content = new DeckEditNameContent(this.model.SelectedDeckName, this.ChangeDeckName);
            this.changeNamePopup = PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, content);
        }

        /// <summary>
        /// This and the two handlers below only open a confirmation popup: cancel does nothing, and
        /// OK runs CopyMain, ClearDeck or RecommandEdit, which call the model.
        /// </summary>
        public void OnCopyMain()
        {
            PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_MAIN_COPY", model.CopyMainDescription, PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, CopyMain, true, true);
        }

        public void OnClearDeck()
        {
            PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_UNIT_CLEAR", model.ClearUnitDescription, PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, ClearDeck, true, true);
        }

        public void OnRecommandEdit()
        {
            PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_RECOMMENDED_UNIT", model.RecommandDescription, PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, RecommandEdit, true, true);
        }

        public void OnEditDeck()
        {
            // The edit screen's preloader reads the currently selected deck index from this model.
            var preload = new DeckEditListScreen.Preloader(model);
            ScreenManager.AddScreenWithLoading(ScreenRoot.Content, preload, "Screen/DeckEditListScreen", ResourceCacheKey.Deck, null);
        }

        public void OnBackButton()
        {
            if (this.isDirectMove)
            {
                SceneManager.MoveScene(SceneName.Unit);
            }
            else
            {
                ScreenManager.BackScreen();
            }
        }

        public void OnClickInfo()
        {
            var content = new NotificationContent(model.GetInformation());
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, content);
        }

        /// <summary>
        /// Redraws the centered deck's labels and button states from model.SelectedDeckInfo.
        /// Editing needs a deck that is enabled and not the main deck. For example, an enabled main
        /// deck gives isEnableEdit false, so clear and set-main are disabled and gray and copy is
        /// disabled, while edit and rename stay available.
        /// </summary>
        void UpdateView()
        {
            this.nameText.text = model.SelectedDeckInfo.Name;
            this.costText.text = model.SelectedDeckCost;
            this.offenceText.text = model.SelectedDeckInfo.Offence.ToString();
            this.defenceText.text = model.SelectedDeckInfo.Defence.ToString();

            bool isMainDeck = model.SelectedDeckInfo.IsMainDeck;
            bool isEnable = model.SelectedDeckInfo.IsEnable;
            bool isEnableEdit = isEnable && !isMainDeck;

            // 編成クリア
            {
                // Every block below follows the same order: clear the gray state, rebuild the
                // color group's graphic info, then set enabled and gray from the flags. Keep that
                // order when adding a button.
                this.clearDeckButton.IsGray = false;
                this.clearDeckButton.CachedGraphicColorGroup.RecreateGraphicInfo();

                this.clearDeckButton.IsEnabled = isEnableEdit;
                this.clearDeckButton.IsGray = !isEnableEdit;
            }

            // 編成コピー
            {
                this.copyDeckButton.IsGray = false;
                this.copyDeckButton.CachedGraphicColorGroup.RecreateGraphicInfo();

                this.copyDeckButton.IsEnabled = !isMainDeck;
                this.copyDeckButton.IsGray = isMainDeck;
            }

            // メイン設定
            {
                this.selectMainButton.IsGray = false;
                this.selectMainButton.CachedGraphicColorGroup.RecreateGraphicInfo();

                // On the main deck the label switches to the already-main text key.
                this.selectMainButtonText.DicKey = isMainDeck ? "UI_BUTTON_ALREADY_MAIN_UNIT" : "UI_BUTTON_MAIN_UNIT";

                this.selectMainButton.IsEnabled = isEnableEdit;
                this.selectMainButton.IsGray = !isEnableEdit;
            }

            // おまかせ
            {
                this.editDeckButton.IsGray = false;
                this.editDeckButton.CachedGraphicColorGroup.RecreateGraphicInfo();

                this.editDeckButton.IsEnabled = isEnable;
                this.editDeckButton.IsGray = !isEnable;
            }

            // 編成名変更
            {
                this.changeNameButton.IsGray = false;
                this.changeNameButton.CachedGraphicColorGroup.RecreateGraphicInfo();

                this.changeNameButton.IsEnabled = isEnable;
                this.changeNameButton.IsGray = !isEnable;
            }
        }

        void Initialize()
        {
            this.model.UpdateDeckInfo();
            // Deck info is refreshed before the carousel is built, so its cells and the first
            // UpdateView read the same data.
            ResetDeckCell();

            this.model.SelectedDeckIndex.AddHandler(_ => { this.UpdateView(); });

            this.UpdateView();
        }

        void RemoveHandler()
        {
            if (this.model != null && this.model.SelectedDeckIndex != null)
            {
                this.model.SelectedDeckIndex.RemoveAllHandler();
            }
        }

        void ResetDeckCell()
        {
            // A new provider is built from the model's current deck array, and the carousel is
            // repopulated centered on the selected index, so copy, clear and recommend show the
            // changed decks.
            this.deckCell.Provider = new DeckCellProvider(model.DeckInfos);
            deckCell.Populate(this.model.SelectedDeckIndex.Value);
        }

        void CopyMain()
        {
            ScreenManager.ShowLoadingIndicator(true);
            // Redraws the labels first, then the carousel, then hides the indicator; ClearDeck and
            // RecommandEdit use the same order.
            model.CopyMain(() =>
            {
                UpdateView();
                ResetDeckCell();
                ScreenManager.HideLoadingIndicator();
            });
        }

        void ChangeDeckName(string deckName)
        {
            ScreenManager.ShowLoadingIndicator(true);
            // Success updates only the name label and closes the stored popup. The empty-name and
            // NG-word callbacks hide the indicator and show an error popup while the rename popup
            // stays open.
            model.ChangeName(deckName, () =>
            {
                nameText.text = this.model.SelectedDeckInfo.Name;
                ScreenManager.HideLoadingIndicator();

                if (this.changeNamePopup != null)
                {
                    this.changeNamePopup.Close();
                    this.changeNamePopup = null;
                }
            },
            ShowEmptyDeckName, ShowNgWordDeckName);
        }

        void ClearDeck()
        {
            ScreenManager.ShowLoadingIndicator(true);
            model.ClearDeck(() =>
            {
                UpdateView();
                ResetDeckCell();
                ScreenManager.HideLoadingIndicator();
            });
        }

        void RecommandEdit()
        {
            ScreenManager.ShowLoadingIndicator(true);
            model.RecommandEdit(() =>
            {
                UpdateView();
                ResetDeckCell();
                ScreenManager.HideLoadingIndicator();
            });
        }

        void ShowEmptyDeckName()
        {
            ScreenManager.HideLoadingIndicator();
            PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_DES_UNIT_NAME_NOTHING", PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, null, true, true);
        }

        void ShowNgWordDeckName(NgWordErrorInfo info)
        {
            ScreenManager.HideLoadingIndicator();
            PopupBaseParts.CreateSimple(ScreenRoot.Popup, info.ErrorMessage, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, null, true, true);
        }

        /// <summary>
        /// Feeds the carousel one DeckEditInfoParts per deck, each 640 by 426; indices outside the
        /// array give null.
        /// </summary>
        class DeckCellProvider : ICarouselProvider
        {
            static readonly Vector2 CellSize = new Vector2(640, 426);

            DeckQuestInfo[] decks;
            public DeckCellProvider(DeckQuestInfo[] decks)
            {
                this.decks = decks;
            }

            public int Len
            {
                get { return this.decks.Length; }
            }

            public Vector2 Size
            {
                get { return CellSize; }
            }

            public CanvasGroup GetCell(int index)
            {
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                var obj = ResourceManager.GetSync<GameObject>("Parts/Deck/DeckEditInfoParts", ScreenManager.CurrentScreen.CacheKey);
                var parts = obj.GetComponent<DeckEditInfoParts>();
                parts.ResetView(this.decks[index]);
                return parts.CanvasGroup;
            }

            /// <summary>
            /// Cells go straight back to the recycle pool with no reset, because GetCell calls
            /// ResetView on every object it takes.
            /// </summary>
            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}
