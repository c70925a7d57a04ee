/*
 * Shows shop items that can be bought with one of three resources, picked by a tab: money, enishi
 * points or GVG points. The Loader carries a ShopModel and the tab to open; it loads the
 * background and item UI and selects money products on the model. OnPreactive opens the requested
 * tab and builds the list from model.ItemProduct, and a tab change reselects the resource and
 * rebuilds. Picking a row opens a confirm popup. Confirming runs a dry-run check, then the real
 * purchase, and both results pass the same validation before the list refreshes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using UnityEngine;

namespace Product.View.Screen
{
    public class ShopItemProductScreen : BaseScreen
    {
        /// <summary>
        /// Values match tab indexes 0 to 2: OnPreactive casts them to int to pick the tab, and
        /// ConvertTabIndex2ResourceType maps the same indexes to resource types.
        /// </summary>
        public enum TabCategory
        {
            MoneyProduct,
            EnishiPointProduct,
            GvgPointProduct
        }

        public class Loader : IPreload
        {
            private int count;

            private int total;

            public bool Done
            {
                get
                {
                    return count == total;
                }
            }

            public ShopModel Model { get; private set; }

            /// <summary>
            /// Settable so OnPreactive can reset it after reading it.
            /// </summary>
            public TabCategory TabCategory { get; set; }

            public Loader(ShopModel model, TabCategory tabCategory = TabCategory.MoneyProduct)
            {
                Model = model;
                TabCategory = tabCategory;
            }

            public void Load()
            {
                count = 0;
                // Only the two asset loads count toward Done; SelectItemProductResource is called
                // with no callback and does not affect it.
                total = 2;
                ResourceManager.LoadAsync<Texture2D>("bg001|album_bg", ResourceCacheKey.Shop, delegate
                {
                    count++;
                });
                ResourceManager.LoadAsync("ui_item", ResourceCacheKey.Shop, delegate
                {
                    count++;
                });
                Model.SelectItemProductResource(ResourceType.Money);
            }
        }

        private class CellProvider : ICellProvider
        {
            private readonly List<ShopItemProductInfo.ProductInfo> products;

            private readonly Action<int> onSelectProduct;

            /// <summary>
            /// Each row is 580 by 126.
            /// </summary>
            private readonly Vector2 size = new Vector2(580f, 126f);

            public int Len
            {
                get
                {
                    return products.Count;
                }
            }

            public Vector2 Size
            {
                get
                {
                    return size;
                }
            }

            public CellProvider(List<ShopItemProductInfo.ProductInfo> products, Action<int> onSelectProduct)
            {
                this.products = products;
                this.onSelectProduct = onSelectProduct;
            }

            public RectTransform GetCell(int index)
            {
                if (index < 0 || Len <= index)
                {
                    return null;
                }
                ShopItemProductParts component = ResourceManager.GetSync<GameObject>("Parts/Shop/ShopItemProductParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<Product.View.Parts.ShopItemProductParts>();
                // Each row gets its product and the screen's select callback, which receives a
                // product id.
                component.Initialize(products[index], onSelectProduct);
                return component.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }

        [SerializeField]
        private GameObject enishiPointRoot;

        [SerializeField]
        private BasicText enishiPointText;

        [SerializeField]
        private GameObject gvgPointRoot;

        [SerializeField]
        private BasicText gvgPointText;

        [SerializeField]
        private BasicFixedSizeList productList;

        [SerializeField]
        private BasicTab menuTab;

        [SerializeField]
        private BasicButton backButton;

        private ShopModel model;

        // The editor wired the tab's page change to OnChangePage and the back button to OnClickBack.
        private void Awake() { menuTab.ChangePageHandler.AddListener(OnChangePage); backButton.ClickHandler.AddListener(OnClickBack); }

        public override void OnPreactive()
        {
            Loader loader = Preload as Loader;
            model = loader.Model;
            menuTab.SetActive((int)loader.TabCategory, true);
            // The requested tab is activated first and then the Loader's value goes back to
            // MoneyProduct, so a later use of the same Loader opens on the first tab unless it is
            // set again.
            loader.TabCategory = TabCategory.MoneyProduct;
            ScreenManager.AddBackground("bg001|album_bg", CacheKey);
            Initialize();
        }

        public override void OnDisactive()
        {
            productList.Clear();
        }

        public void OnChangePage(int pageNo)
        {
            // Skipped before OnPreactive sets model, and when page 0 is chosen while money is
            // already selected. Any other page always reselects and rebuilds.
            if (model == null || (pageNo == 0 && model.ItemProduct.ResourceType == ResourceType.Money))
            {
                return;
            }
            model.SelectItemProductResource(ConvertTabIndex2ResourceType(pageNo));
            Initialize();
        }

        public void OnClickBack()
        {
            ScreenManager.BackScreen();
        }

        private void Initialize()
        {
            // Only the point panel for the current resource is shown, and money shows neither.
            // RefreshProductList reads these active flags to decide which amount label to update.
            enishiPointRoot.SetActive(model.ItemProduct.ResourceType == ResourceType.EnishiPoint);
            gvgPointRoot.SetActive(model.ItemProduct.ResourceType == ResourceType.GvgPoint);
            RefreshProductList();
        }

        private void RefreshProductList()
        {
            // The resource is reselected from the tab's current page on every refresh, so a
            // refresh after a purchase or an out-of-term alert stays on the visible tab.
            model.SelectItemProductResource(ConvertTabIndex2ResourceType(menuTab.CurrentActive));
            if (enishiPointRoot.activeSelf)
            {
                enishiPointText.text = model.ItemProduct.Amount.ToString();
            }
            else if (gvgPointRoot.activeSelf)
            {
                gvgPointText.text = model.ItemProduct.Amount.ToString();
            }
            // The old rows are cleared before the provider is replaced.
            productList.Clear();
            productList.Provider = new CellProvider(model.ItemProduct.Products, OnSelectProduct);
            StartCoroutine(PopulateList());
        }

        private IEnumerator PopulateList()
        {
            // Populate runs one frame after the new provider is set rather than in the same call.
            yield return null;
            productList.Populate(0);
        }

        private void OnSelectProduct(int productId)
        {
            // The product is looked up by id in the current product list. The confirm popup gets
            // the amount currently held and a callback that buys that id.
            ShopItemProductInfo.ProductInfo product = model.ItemProduct.Products.FirstOrDefault((ShopItemProductInfo.ProductInfo p) => p.Id == productId);
            ShopItemProductConfirmContent item = new ShopItemProductConfirmContent(model.ItemProduct.Amount, product, delegate
            {
                BuyProduct(productId);
            });
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, item);
        }

        private void BuyProduct(int productId)
        {
            // The dry run checks the purchase through the model before any loading indicator or
            // purchase request. If it fails, its popup shows and nothing more happens.
            ShopItemProductBuyResultInfo shopItemProductBuyResultInfo = model.BuyItemProductDryrun(productId);
            if (!ValidateBuyProduct(shopItemProductBuyResultInfo))
            {
                return;
            }
            ScreenManager.ShowLoadingIndicator(true);
            // The real result goes through the same validation. On success the list, amount label
            // and header refresh and a result popup with a close button appears; on failure only
            // the validation popup shows.
            model.BuyItemProduct(productId, delegate (ShopItemProductBuyResultInfo result)
            {
                ScreenManager.HideLoadingIndicator();
                if (ValidateBuyProduct(result))
                {
                    RefreshProductList();
                    ScreenManager.UpdateHeader();
                    PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new ShopItemProductResultContent(result));
                }
            });
        }

        /// <summary>
        /// Returns true only when the result has no error message and IsNotEnough is false. An
        /// error message takes priority and shows as an alert; if the result is also out of term,
        /// closing that alert rebuilds the list.
        /// </summary>
        private bool ValidateBuyProduct(ShopItemProductBuyResultInfo resultInfo)
        {
            if (!string.IsNullOrEmpty(resultInfo.ErrorMessage))
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, resultInfo.ErrorMessage, delegate
                {
                    if (resultInfo.IsOutOfTerm)
                    {
                        RefreshProductList();
                    }
                });
                return false;
            }
            if (resultInfo.IsNotEnough)
            {
                // The shortage popup follows the resource currently selected on the model. Money
                // goes to ShopAgeConfirmParts with a title key, the two point types get plain
                // alerts, and any other type throws.
                switch (model.ItemProduct.ResourceType)
                {
                    case ResourceType.Money:
                        ShopAgeConfirmParts.Show("UI_TITLE_BUY_ITEM_MONEY_NOT_ENOUGH", model);
                        break;
                    case ResourceType.EnishiPoint:
                        PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_BUY_ITEM_ENISHI_NOT_ENOUGH", "UI_DES_BUY_ITEM_ENISHI_NOT_ENOUGH");
                        break;
                    case ResourceType.GvgPoint:
                        PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_BUY_ITEM_GVG_POINT_NOT_ENOUGH", "UI_DES_BUY_ITEM_GVG_POINT_NOT_ENOUGH");
                        break;
                    default:
                        throw new NotImplementedException(string.Format("not implement({0}) not enough popup.", model.ItemProduct.ResourceType));
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps tab indexes 0, 1 and 2 to Money, EnishiPoint and GvgPoint; any other index throws.
        /// </summary>
        private static ResourceType ConvertTabIndex2ResourceType(int pageNo)
        {
            switch (pageNo)
            {
                case 0:
                    return ResourceType.Money;
                case 1:
                    return ResourceType.EnishiPoint;
                case 2:
                    return ResourceType.GvgPoint;
                default:
                    throw new Exception(string.Format("ConvertTabIndex2ResourceType({0}) is not implements.", pageNo));
            }
        }
    }
}
