/*
 * Shows the open gacha draws of one category in a carousel, switched by tabs, and sends each draw
 * through a confirmation popup to the gacha result scene. ParameterContainer preloads the assets
 * and builds the GachaModel, and it can carry a gacha id to put in front. OnPreactive takes both
 * values, clears the id held in the container, and then Initialize lines up the tab and the
 * carousel with model.Category. A tab change writes model.Category, whose handler rebuilds the
 * carousel with a new GachaCellProvider. Execute checks card limits and resources before it calls
 * model.ExecuteOne, and OnDisactive clears the carousel.
 */
using UnityEngine;
using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;
using Product.DM;
using Product.UI.Component;
using System;

namespace Product.View.Screen
{
    public class GachaScreen : BaseScreen
    {
        [SerializeField]
        private TopInformation topObj; // 上部UI情報

        [SerializeField]
        private GachaInformation gachaObj; // ガシャ情報

        /// <summary>
        /// A value of -1 means no gacha is preselected. InitGachaToCategory uses the value once and
        /// then resets it, so later tab rebuilds start at index 0.
        /// </summary>
        private int firstGachaId = -1; // 最初に選択されているガシャのid。openの時に選択する
        private GachaModel model;

        [SerializeField]
        private BasicButton historyButton, exchangeButton, aboutButton, tokushoButton, infoButton;

        /// <summary>
        /// Subscribes the tab page change and the five buttons to this screen's handlers.
        /// OnChangeTab ignores tab events that arrive before OnPreactive has set model.
        /// </summary>
        void Awake()
        {
            // The editor wired the tab and the buttons to their handlers.
            gachaObj.Tab.ChangePageHandler.AddListener(OnChangeTab);
            historyButton.ClickHandler.AddListener(OnClickHistory); exchangeButton.ClickHandler.AddListener(OnClickExchange); aboutButton.ClickHandler.AddListener(OnClickAbout);
            tokushoButton.ClickHandler.AddListener(OnClickTokusho); infoButton.ClickHandler.AddListener(OnClickInfo);
        }

        #region Reference

        #region TopInformation
        [Serializable]
        private class TopInformation
        {
            public BasicText EnishiAmountText; // 所持縁飾りポイント
        }
        #endregion

        #region GachaInformation
        [Serializable]
        private class GachaInformation
        {
            public BasicTab Tab; // ガシャタブ
            public DraggableCarousel Carousel; // ガシャ一覧
        }
        #endregion

        #endregion

        #region Preload
        /// <summary>
        /// Done compares two counters, so it also reads true before Load is called, when both are
        /// 0.
        /// </summary>
        public class ParameterContainer : IPreload
        {
            int total;
            int count;

            public ParameterContainer(GachaCategory firstCategory, int firstGachaId)
            {
                Model = new GachaModel(firstCategory);
                FirstGachaId = firstGachaId;
            }

            public bool Done
            {
                get
                {
                    return total == count;
                }
            }

            public GachaModel Model { get; private set; }

            public int FirstGachaId { get; set; }

            /// <summary>
            /// total starts at 3 for the three fixed loads and grows by the length of each path
            /// batch. The code relies on one callback for each path entry. Example: 5 gacha paths
            /// and an uncleared tutorial with 2 assets give a total of 10, and Done turns true
            /// after ten callbacks.
            /// </summary>
            public void Load()
            {
                total = 3;
                count = 0;

                ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, (path) => { count++; }); // サウンド共通
                ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, (path) => { count++; }); // UI共通
                ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ResourceCacheKey.Gacha, (path) => { count++; }); // 背景
                var paths = Model.GetResourcePaths();
                // Raised before the batch is requested so that Done, which compares the counters,
                // waits for this batch too.
                total += paths.Length;
                ResourceManager.LoadAsync(paths, ResourceCacheKey.Gacha, (path) => { count++; }); // BG済みガシャスプライトor解除演出全身ハイライトスプライト

                // イージーチュートリアル素材
                if (!Model.IsClearEasyTutorial(EasyTutorialType.Gacha))
                {
                    // Tutorial assets are loaded only while the gacha tutorial is not cleared.
                    // This is the same check PlayEasyTutorialIfNeed makes before it shows the
                    // tutorial.
                    paths = Model.GetEasyTutorialAssetPaths(EasyTutorialType.Gacha);
                    total += paths.Length;
                    ResourceManager.LoadAsync(paths, ResourceCacheKey.Gacha, (path) => { count++; });
                }
            }
        }
        #endregion

        #region 画面初期化
        public override void OnPreactive()
        {
            base.OnPreactive();
            // Preload must be a ParameterContainer; the next line reads its Model.
            var gachaParameter = Preload as ParameterContainer;

            model = gachaParameter.Model;
            this.firstGachaId = gachaParameter.FirstGachaId;
            // Resets the container's id so each id is applied once per time it is set.
            // OnClickEmissions writes a new id before it opens the rates screen.
            gachaParameter.FirstGachaId = -1;

            // View初期化
            Initialize();

            // 共通背景追加
            ScreenManager.AddBackground("bg001|bg_blur", CacheKey);
        }

        public override void OnActive()
        {
            base.OnActive();
            // Shows the gacha tutorial only once the screen is active, after OnPreactive has built
            // the carousel.
            this.PlayEasyTutorialIfNeed();
        }

        public override void OnDisactive()
        {
            base.OnDisactive();
            // Clears the carousel cells; the next OnPreactive fills it again through Initialize.
            this.Reset();
        }
        #endregion

        #region Click Action

        public void OnClickExchange()
        {
            // 縁飾りポイント交換
            ScreenManager.AddScreen(
                ScreenRoot.Content,
                new ShopItemProductScreen.Loader(new ShopModel(), ShopItemProductScreen.TabCategory.EnishiPointProduct),
                "Screen/ShopItemProductScreen",
                ResourceCacheKey.Shop);
        }

        public void OnClickTokusho()
        {
            //特商法表記URLに飛ぶ
            Application.OpenURL(model.TradeLawUrl);
        }

        /// <summary>
        /// The loading indicator shown here is hidden only in the close callback passed to
        /// GachaHistoryListParts.Show, after GetHistory has answered.
        /// </summary>
        public void OnClickHistory()
        {
            // 履歴画面
            ScreenManager.ShowLoadingIndicator(true);

            model.GetHistory((res) =>
            {
                GachaHistoryListParts.Show(res, () =>
                {
                    ScreenManager.HideLoadingIndicator();
                });
            });
        }

        public void OnClickAbout()
        {
            // ヘルプ画面
            PopupBaseParts.Create(
                ScreenRoot.Popup,
                CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame,
                new SimpleScrollPopupContent("UI_TITLE_GACHA_ABOUT", "UI_DES_GACHA_ABOUT", 526));
        }

        /// <summary>
        /// Writing Category runs InitGachaToCategory through the handler registered in Initialize.
        /// Example: tab index 1 gives Bookmark, and an index outside 0 to 2 throws in
        /// Convert2Category.
        /// </summary>
        public void OnChangeTab(int index)
        {
            if (model == null)
                return;

            model.Category.Value = Convert2Category(index);
        }

        /// <summary>
        /// Throws when emission rates are not meant to be shown for this gacha. Otherwise it stores
        /// the gacha's id in the preload container so the carousel can focus it again on the next
        /// OnPreactive.
        /// </summary>
        public void OnClickEmissions(GachaInfo gacha)
        {
            if (!gacha.IsNeedShowEmissionRate)
            {
                throw new Exception(string.Format("not show emission button. chk gacha master id {0}", gacha.Id));
            }

            // Emissions画面
            var parameter = Preload as ParameterContainer;
            parameter.FirstGachaId = gacha.Id;
            ScreenManager.AddScreen(
                ScreenRoot.Content,
                new GachaEmissionsScreen.Preloader(model.GetEmissionRates(gacha.Id)),
                "Screen/Gacha/GachaEmissionsScreen",
                CacheKey);
        }

        /// <summary>
        /// Money-type draws pass this guard even without enough resource. Execute checks
        /// EnoughResource again after confirmation and opens ShopAgeConfirmParts in that case. The
        /// value true marks a single draw.
        /// </summary>
        public void OnClickExecute1(GachaInfo gacha)
        {
            if (!gacha.EnoughResource && gacha.ResourceType != ResourceType.Money)
            {
                throw new Exception(string.Format("not show execute1 button if not enough resource. chk gacha master id {0}", gacha.Id));
            }

            PopupBaseParts.Create(
                ScreenRoot.Popup,
                CommonPopupAttr.None,
                new GachaExecuteConfirmContent(gacha, true, Execute));
        }

        /// <summary>
        /// Passing false makes Execute also require EnoughResource10 before sending the request.
        /// </summary>
        public void OnClickExecute10(GachaInfo gacha)
        {
            if (!gacha.EnoughResource && gacha.ResourceType != ResourceType.Money)
            {
                throw new Exception(string.Format("not show execute1 button if not enough resource. chk gacha master id {0}", gacha.Id));
            }

            PopupBaseParts.Create(
                ScreenRoot.Popup,
                CommonPopupAttr.None,
                new GachaExecuteConfirmContent(gacha, false, Execute));
        }

        public void OnClickInfo()
        {
            // 帯内容
            PopupBaseParts.Create(
                ScreenRoot.Popup,
                CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame,
                new NotificationContent(model.GetInformation()));
        }
        #endregion

        #region Private Util
        /// <summary>
        /// RemoveAllHandler comes before AddHandler so repeated OnPreactive calls keep a single
        /// rebuild handler on Category. The carousel is then built directly for the current
        /// category.
        /// </summary>
        private void Initialize()
        {
            topObj.EnishiAmountText.text = model.EnishiPointText;

            model.Category.RemoveAllHandler();
            model.Category.AddHandler(InitGachaToCategory, false);
            gachaObj.Tab.SetActive(Convert2TabIndex(model.Category.Value), true);

            InitGachaToCategory(model.Category.Value);
        }

        /// <summary>
        /// Builds the carousel from model.GetOpenGacha() with a new provider each time, and passes
        /// the three click callbacks into every cell.
        /// </summary>
        private void InitGachaToCategory(GachaCategory category)
        {
            var gachas = model.GetOpenGacha();

            gachaObj.Carousel.Provider = new GachaCellProvider(gachas, OnClickExecute1, OnClickExecute10, OnClickEmissions);
            int currentIndex = 0;
            // Looks for the preselected id. Example: ids [11, 12, 13] with firstGachaId 13 give
            // currentIndex 2; with no match the carousel starts at 0.
            for (int i = 0; i < gachas.Length; i++)
            {
                if (gachas[i].Id == firstGachaId)
                {
                    currentIndex = i;
                    break;
                }
            }

            gachaObj.Carousel.Populate(currentIndex);

            // 初期getしたら消す
            firstGachaId = -1;
        }

        /// <summary>
        /// The checks run in order: card limits first, then resources, then the server request. A
        /// single draw needs EnoughResource, and a ten draw needs both EnoughResource and
        /// EnoughResource10.
        /// </summary>
        private void Execute(GachaInfo gacha, bool isOneTime)
        {
            if (model.OverStudentCardLimit || model.OverYokaiCardLimit)
            {
                // カード機能オーバー中
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_CARD_OVER_LIMIT_ERROR", true, true);
                return;
            }

            if (!gacha.EnoughResource || (!isOneTime && !gacha.EnoughResource10))
            {
                // リソース不足
                ShopAgeConfirmParts.Show("UI_TITLE_GACHA_EXECUTE_CONFIRM", (ShopModel)null);
                return;
            }

            ScreenManager.ShowLoadingIndicator(true);

            // Each of the three outcome callbacks hides the loading indicator shown above. On
            // success, BGM stops and the move to the result scene carries the category, the gacha
            // id and the response.
            model.ExecuteOne(
                gacha, 
                isOneTime, 
                (res) =>
                {
                    // 音楽stop
                    SoundManager.StopCurrentBgm(false);

                    // シーン移動
                    SceneManager.MoveScene(
                        SceneName.GachaResult,
                        GachaResultScene.CreateSceneParam(model.Category.Value, gacha.Id, res),
                        true);

                    ScreenManager.HideLoadingIndicator();
                },
                () =>
                {
                // 非オープン行動
                    PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_GACHA_NOT_OPEN_ERROR", true, true);
                    ScreenManager.HideLoadingIndicator();
                },
                () =>
                {
                // リソース不足
                    PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, 
                        string.Format(Localizer.Localize("UI_DES_NOT_ENOUGH_RESOURCE_ERROR_FORMAT"), Localizer.Localize(gacha.ResourceType.ToNameDicKey())),
                        true, true);
                    ScreenManager.HideLoadingIndicator();
                });
        }

        /// <summary>
        /// Runs only while the gacha tutorial is uncleared. Its finish callback keeps the loading
        /// indicator up until EasyTutorialClear reports back.
        /// </summary>
        private void PlayEasyTutorialIfNeed()
        {
            if (model.IsClearEasyTutorial(EasyTutorialType.Gacha))
                return;

            EasyTutorialParts.Create(
                model.GetEasyTutorial(EasyTutorialType.Gacha),
                () =>
                {
                    ScreenManager.ShowLoadingIndicator(true);
                    model.EasyTutorialClear(EasyTutorialType.Gacha, ScreenManager.HideLoadingIndicator);
                });
        }

        private void Reset()
        {
            // リソース解放
            gachaObj.Carousel.Clear();
        }

        /// <summary>
        /// This mapping and Convert2Category must stay inverse: Money is 0, Bookmark is 1 and Point
        /// is 2. Any other category throws.
        /// </summary>
        private static int Convert2TabIndex(GachaCategory cate)
        {
            switch (cate)
            {
                case GachaCategory.Money: return 0;
                case GachaCategory.Bookmark: return 1;
                case GachaCategory.Point: return 2;
            }

            // unknown category
            throw new UnityException("invalid category. " + cate);
        }

        private static GachaCategory Convert2Category(int index)
        {
            switch (index)
            {
                case 0: return GachaCategory.Money;
                case 1: return GachaCategory.Bookmark;
                case 2: return GachaCategory.Point;
            }

            // unknown index
            throw new UnityException("invalid tab index. " + index);
        }
        #endregion

        #region CellProvider

        /// <summary>
        /// Adapts the gacha array to the carousel. Len and Size come from the array and a fixed
        /// cell size, and out-of-range indexes yield null.
        /// </summary>
        private class GachaCellProvider : ICarouselProvider
        {
            private static readonly Vector2 CellSize = new Vector2(546, 820);

            private GachaInfo[] gachas;
            private Action<GachaInfo> onClickExecute1;
            private Action<GachaInfo> onClickExecute10;
            private Action<GachaInfo> onClickEmissionList;

            public GachaCellProvider(GachaInfo[] gachas, Action<GachaInfo> onClickExecute1, Action<GachaInfo> onClickExecute10, Action<GachaInfo> onClickEmissionList)
            {
                this.gachas = gachas;
                this.onClickExecute1 = onClickExecute1;
                this.onClickExecute10 = onClickExecute10;
                this.onClickEmissionList = onClickEmissionList;
            }

            public int Len
            {
                get { return gachas.Length; }
            }

            public Vector2 Size
            {
                get
                {
                    return CellSize;
                }
            }

            public CanvasGroup GetCell(int index)
            {
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                // Cells come from ResourceManager under the current screen's cache key and are set
                // up per index. ReturnCell hands them back to the recycle pool.
                var cell = ResourceManager.GetSync<GameObject>(
                    "parts/Gacha/InfoParts",
                    ScreenManager.CurrentScreen.CacheKey).GetComponent<GachaInfoParts>();

                cell.Initialize(gachas[index], onClickExecute1, onClickExecute10, onClickEmissionList);
                return cell.CachedCanvasGroup;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }

        #endregion
    }
}
