/*
 * Shows the player's items in a popup list. Show creates the popup and calls the overridden Open.
 * Open shows a loading indicator, loads the "ui_item" resources and then gives the model's item
 * list to a provider. The popup becomes visible through base.Open only one frame after the list is
 * populated. Closing the popup clears the list.
 */
using System.Collections;
using System.Collections.Generic;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// アイテム一覧表示Parts
    /// </summary>
    public class ItemListParts : BasePopupParts
    {
        [SerializeField] private BasicFixedSizeList itemList;
        [SerializeField] private BasicButton closeButton;

        // The editor wired the close button to Close.
        void Awake() { closeButton.ClickHandler.AddListener(Close); }

        private class ItemListProvider : ICellProvider
        {
            /// <summary>
            /// All rows share one 540×126 slot.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(540, 126);

            private readonly string amountFormat;
            private List<ItemInfo> items;

            public ItemListProvider(List<ItemInfo> items)
            {
                this.items = items;

                // The quantity format is localized once per provider and reused for every row.
                amountFormat = Localizer.Localize("UI_PARAM_ITEM_QUANTITY");
            }

            public int Len { get { return items.Count; } }
            public Vector2 Size { get { return CellSize; } }

            public RectTransform GetCell(int index)
            {
                // Out-of-range indexes return null, matching the list's bounds.
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                var obj = ResourceManager.GetSync<GameObject>("Parts/ItemList/ItemListItemParts", ScreenManager.CurrentScreen.CacheKey);
                var cell = obj.GetComponent<ItemListItemParts>();
                cell.ResetView(items[index], amountFormat);
                return obj.transform as RectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }

        /// <summary>
        /// Hides the base Show, so this popup is created from its own prefab path and cache key.
        /// </summary>
        public new static void Show()
        {
            var parts = ScreenManager.AddParts<ItemListParts>(
                                                              ScreenRoot.Popup,
                                                              "Parts/ItemList/ItemListParts",
                                                              ScreenManager.CurrentScreen.CacheKey
                                                             );

            parts.backgroundAlpha = 0.5f;
            parts.Open();
        }

        /// <summary>
        /// Overrides the base Open, so the popup is not shown right away. base.Open runs only in
        /// OpenRewardList after the data is loaded.
        /// </summary>
        public override void Open()
        {
            var viewModel = new ItemListModel();

            ScreenManager.ShowLoadingIndicator();
            // The loaded path is ignored. The item list is read from the model created above once
            // loading finishes.
            ResourceManager.LoadAsync("ui_item", ResourceCacheKey.Item, path =>
            {
                this.Setup(viewModel.ItemList);
                ScreenManager.HideLoadingIndicator();
            });
        }

        /// <summary>
        /// Clears the list when the popup closes, which returns its cells through the provider.
        /// </summary>
        protected override void OnClosed()
        {
            this.itemList.Clear();
        }

        private void Setup(List<ItemInfo> items)
        {
            this.itemList.Provider = new ItemListProvider(items);
            this.StartCoroutine(this.OpenRewardList());
        }

        private IEnumerator OpenRewardList()
        {
            // Waiting one frame lets the provider take effect before Populate fills the list from
            // index 0.
            yield return null;
            this.itemList.Populate(0);

            base.Open();
        }
    }
}
