/*
 * Stamp list popup with tabs for all stamps and for favorites. Show picks the simple or the full
 * prefab from the Simple flag, adds it under the popup root, initializes it and opens it.
 * Initialize stores the data, creates a bindable category that starts at None with
 * OnChangeCategory as its handler, and activates the first tab. Tab page changes are mapped back
 * to a category in OnClickPage, and each category change gives the grid a new CellProvider and
 * repopulates it. On close, the caller's onClosed runs after the base close handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Screen;

namespace Product.View.Parts
{
    /// <summary>
    /// スタンプリスト
    /// </summary>
    public class StampListParts : BasePopupParts
    {
        /// <summary>
        /// Initialize writes this label only when it is assigned in the prefab.
        /// </summary>
        [SerializeField] private BasicText gvgPointPossessionText;
        [SerializeField] private BasicTab tab;
        [SerializeField] private BasicGridList list;
        [SerializeField] private BasicButton toShopButton, closeButton;

        // The editor wired the tab's page change to OnClickPage, the shop button to OnClickToShop and the close button to Close.
        void Awake()
        {
            tab.ChangePageHandler.AddListener(OnClickPage); toShopButton.ClickHandler.AddListener(OnClickToShop); closeButton.ClickHandler.AddListener(Close);
        }

        /// <summary>表示するスタンプ情報</summary>
        private List<StampInfo> stampInfos;
        /// <summary>お気に入りのアイコンを配置するかどうか</summary>
        private bool isNeedFavoriteIcon;
        /// <summary>スタンプ選択時の処理</summary>
        private Action<StampInfo> onStampClick;
        /// <summary>閉じた時の処理</summary>
        private Action onClosed;
        /// <summary>現在のカテゴリを保持</summary>
        private BindableObject<Category> bindCategory;

        /// <summary>
        /// タブカテゴリ
        /// </summary>
        public enum Category
        {
            /// <summary>
            /// None is the starting value of the bindable category and the result for any tab index
            /// other than 0 or 1.
            /// </summary>
            None,
            All,
            Favorite
        }

        /// <summary>
        /// 表示の見た目に関する属性
        /// </summary>
        [Flags]
        public enum ViewAttributes
        {
            /// <summary>
            /// The flags can be combined; for example Simple | NeedFavoriteIcon (0x3) selects the
            /// simple prefab and also shows favorite icons.
            /// </summary>
            None = 0x0,
            Simple = 0x1,
            NeedFavoriteIcon = 0x2
        }

        /// <summary>
        /// リストを生成＆表示
        /// </summary>
        /// <param name="stampInfos">スタンプ情報</param>
        /// <param name="onStampClick">スタンプアイコンをタップしたときの処理</param>
        /// <param name="onClosed">リストが閉じられたときの処理</param>
        /// <param name="firstCategory">最初表示するカテゴリ</param>
        /// <param name="attributes">表示の見た目に関する属性</param>
        public static StampListParts Show(List<StampInfo> stampInfos, Action<StampInfo> onStampClick, Action onClosed, Category firstCategory, ViewAttributes attributes)
        {
            // Shows the list with a point count of 0.
            return Show(0, stampInfos, onStampClick, onClosed, firstCategory, attributes);
        }

        /// <summary>
        /// リストを生成＆表示
        /// </summary>
        /// <param name="gvgPointPossession">GVGポイントの所持数</param>
        /// <param name="stampInfos">スタンプ情報</param>
        /// <param name="onStampClick">スタンプアイコンをタップしたときの処理</param>
        /// <param name="onClosed">リストが閉じられたときの処理</param>
        /// <param name="firstCategory">最初表示するカテゴリ</param>
        /// <param name="attributes">表示の見た目に関する属性</param>
        public static StampListParts Show(int gvgPointPossession, List<StampInfo> stampInfos, Action<StampInfo> onStampClick, Action onClosed, Category firstCategory, ViewAttributes attributes)
        {
            // Each flag is tested with a mask, so Simple is found whether or not NeedFavoriteIcon
            // is also set.
            var isSimple = (attributes & ViewAttributes.Simple) == ViewAttributes.Simple;
            var prefab = isSimple ? "Parts/Stamp/StampSimpleListParts" : "Parts/Stamp/StampListParts";

            // The popup is cached under the temporary key, and Initialize runs before Open.
            var parts = ScreenManager.AddParts<StampListParts>(ScreenRoot.Popup, prefab, ResourceCacheKey.Tmp);
            parts.Initialize(gvgPointPossession, stampInfos, onStampClick, onClosed, firstCategory, attributes);
            parts.Open();
            return parts;
        }

        /// <summary>
        /// ページ切り替え時
        /// </summary>
        public void OnClickPage(int page)
        {
            // Page changes that arrive before Initialize has created the bindable are ignored.
            if (bindCategory == null)
            {
                return;
            }
            // The new category is set on the bindable, which has OnChangeCategory as its handler.
            bindCategory.Value = ConvertTabIndexToCategory(page);
        }

        /// <summary>
        /// ショップへ移動
        /// </summary>
        public void OnClickToShop()
        {
            // The popup closes first; then a fresh ShopModel and a loader for the GvgPointProduct
            // tab open the item shop screen with loading.
            Close();
            var model = new ShopModel();
            var screen = new ShopItemProductScreen.Loader(model, ShopItemProductScreen.TabCategory.GvgPointProduct);
            ScreenManager.AddScreenWithLoading(ScreenRoot.Content, screen, "Screen/ShopItemProductScreen", ResourceCacheKey.Shop);
        }

        protected override void OnClosed()
        {
            // The caller's onClosed runs after the base close work.
            base.OnClosed();
            onClosed.SafeInvoke();
        }

        /// <summary>初期化</summary>
        private void Initialize(int gvgPointPossession, List<StampInfo> stampInfos, Action<StampInfo> onStampClick, Action onClosed, Category firstCategory, ViewAttributes attributes)
        {
            this.stampInfos = stampInfos;
            this.onStampClick = onStampClick;
            this.onClosed = onClosed;
            if (gvgPointPossessionText != null)
            {
                gvgPointPossessionText.text = gvgPointPossession.ToString();
            }

            // Favorite icons are shown only when NeedFavoriteIcon is in attributes, whatever else
            // is set.
            isNeedFavoriteIcon = (attributes & ViewAttributes.NeedFavoriteIcon) == ViewAttributes.NeedFavoriteIcon;
            // Starting at None means that All and Favorite both differ from the initial value.
            bindCategory = new BindableObject<Category>(Category.None);
            bindCategory.AddHandler(OnChangeCategory);
            // The first tab comes from firstCategory; None, or any value that is not Favorite,
            // falls back to tab 0.
            tab.SetActive(ConvertCategoryToTabIndex(firstCategory), true);
        }

        /// <summary>
        /// カテゴリが切り替わったときの処理
        /// </summary>
        /// <param name="category"></param>
        private void OnChangeCategory(Category category)
        {
            if (category == Category.Favorite)
            {
                // Favorites are filtered into a new list on each change; every other category,
                // None included, shows all stamps.
                list.Provider = new CellProvider(stampInfos.Where(s => s.IsFavorite).ToList(), onStampClick, isNeedFavoriteIcon);
            }
            else
            {
                list.Provider = new CellProvider(stampInfos, onStampClick, isNeedFavoriteIcon);
            }
            list.Populate();
        }

        private static int ConvertCategoryToTabIndex(Category category)
        {
            switch (category)
            {
                // Inverse of ConvertTabIndexToCategory for All and Favorite, with tab 0 as the
                // fallback.
                case Category.All: return 0;
                case Category.Favorite: return 1;
                default: return 0;
            }
        }

        private static Category ConvertTabIndexToCategory(int tabIndex)
        {
            switch (tabIndex)
            {
                // Tab 0 maps to All and tab 1 to Favorite; any other index yields None.
                case 0: return Category.All;
                case 1: return Category.Favorite;
                default: return Category.None;
            }
        }

        /// <summary>
        /// スタンプ用のセルプロパイダ
        /// </summary>
        private class CellProvider : ICellProvider
        {
            /// <summary>１個当たりのサイズ</summary>
            private static readonly Vector2 CellSize = new Vector2(130, 130);

            /// <summary>スタンプ情報</summary>
            private List<StampInfo> stamps;
            /// <summary>スタンプ選択時の処理</summary>
            private Action<StampInfo> clickAction;
            /// <summary>スタンプのお気に入りアイコンを配置するかどうか</summary>
            private readonly bool needFavoriteIcon;

            /// <summary>
            /// 初期化
            /// </summary>
            public CellProvider(List<StampInfo> stamps, Action<StampInfo> clickAction, bool needFavoriteIcon)
            {
                this.stamps = stamps;
                this.clickAction = clickAction;
                this.needFavoriteIcon = needFavoriteIcon;
            }

            /// <summary>
            /// Each grid cell has the fixed 130 by 130 CellSize.
            /// </summary>
            public int Len
            {
                get { return stamps.Count; }
            }

            public Vector2 Size
            {
                get { return CellSize; }
            }

            public RectTransform GetCell(int index)
            {
                // Indexes outside 0 to Len - 1 return null instead of a cell.
                if (index < 0 || Len <= index)
                {
                    return null;
                }
                // Cells are taken by path under the temporary cache key and go back to the recycle
                // pool in ReturnCell.
                var cell = ResourceManager.GetSync<GameObject>("Parts/Stamp/StampParts", ResourceCacheKey.Tmp);
                var parts = cell.GetComponent<StampParts>();
                parts.Initialize(stamps[index], clickAction, needFavoriteIcon);
                return parts.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}
