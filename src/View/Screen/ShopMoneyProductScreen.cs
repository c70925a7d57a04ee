/*
 * Lists money products for purchase, or shows an error message when the model reports one. The
 * Loader fetches the background and asks the ShopModel for money products, counting both callbacks
 * toward Done; OnPreactive then shows either the list or the error area. Selecting a product puts
 * up a loading indicator and starts the model's purchase with complete, cancel and error
 * callbacks. Each callback hides the indicator and leads to a list rebuild. Deactivation clears
 * the list and the model's money product data, so the screen needs a fresh load before it is shown
 * again.
 */
using System;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using UnityEngine;

namespace Product.View.Screen
{
    public class ShopMoneyProductScreen : BaseScreen
    {
        public class Loader : IPreload
        {
            private int count;

            private int total;

            public bool Done
            {
                get
                {
                    return total == count;
                }
            }

            public ShopModel Model { get; private set; }

            public Loader(ShopModel model)
            {
                Model = model;
            }

            public void Load()
            {
                count = 0;
                // Done needs both the background load and the GetMoneyProduct callback.
                total = 2;
                ResourceManager.LoadAsync<Texture2D>("bg001|album_bg", ResourceCacheKey.Shop, delegate
                {
                    count++;
                });
                Model.GetMoneyProduct(delegate
                {
                    count++;
                });
            }
        }

        private class CellProvider : ICellProvider
        {
            private readonly List<ShopMoneyProductInfo.ProductInfo> products;

            private readonly Action<int> onSelectProduct;

            private readonly Vector2 size = new Vector2(546f, 108f);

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

            public CellProvider(List<ShopMoneyProductInfo.ProductInfo> products, Action<int> onSelectProduct)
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
                // Sale products use a different prefab, but both prefabs carry
                // ShopMoneySelectParts, so initialization is the same for either.
                GameObject sync = ResourceManager.GetSync<GameObject>(products[index].IsSale ? "Parts/Shop/ShopMoneySelectSaleParts" : "Parts/Shop/ShopMoneySelectParts", ScreenManager.CurrentScreen.CacheKey);
                ShopMoneySelectParts component = sync.GetComponent<ShopMoneySelectParts>();
                component.Initialize(products[index], onSelectProduct);
                return component.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }

        [SerializeField]
        private GameObject productArea;

        [SerializeField]
        private BasicFixedSizeList productList;

        [SerializeField]
        private GameObject errorArea;

        [SerializeField]
        private BasicText errorMessageText;

        [SerializeField]
        private BasicButton backButton, law1Button, law2Button;

        private ShopModel model;

        // The editor wired the back button to OnClickBack and the two legal links to OnClickLaw1 and OnClickLaw2.
        private void Awake()
        {
            backButton.ClickHandler.AddListener(OnClickBack); law1Button.ClickHandler.AddListener(OnClickLaw1); law2Button.ClickHandler.AddListener(OnClickLaw2);
        }

        public override void OnPreactive()
        {
            // Assumes the screen was added with a ShopMoneyProductScreen.Loader; with any other
            // preload the as-cast yields null and this throws.
            model = (Preload as Loader).Model;
            ScreenManager.AddBackground("bg001|album_bg", CacheKey);
            Initialize();
        }

        public override void OnDisactive()
        {
            productList.Clear();
            // The model's money product data is cleared here, so this screen's Loader must run
            // again before the screen is shown next.
            model.ClearMoneyProduct();
        }

        public void OnClickBack()
        {
            ScreenManager.BackScreen();
        }

        public void OnClickLaw1()
        {
            // Both legal buttons open URLs held by the model through Application.OpenURL.
            Application.OpenURL(model.TradeLawUrl);
        }

        public void OnClickLaw2()
        {
            Application.OpenURL(model.PaymentLawUrl);
        }

        private void Initialize()
        {
            // A non-empty ErrorMessage hides the product area and shows the error area instead,
            // and the list is not built in that case.
            bool flag = !string.IsNullOrEmpty(model.MoneyProduct.ErrorMessage);
            productArea.SetActive(!flag);
            errorArea.SetActive(flag);
            if (flag)
            {
                errorMessageText.ClearText();
                errorMessageText.DicKey = model.MoneyProduct.ErrorMessage;
            }
            else
            {
                RefreshProductList();
            }
        }

        private void OnSelectMoneyProduct(int productId)
        {
            // The indicator stays up until one of the three callbacks passed below hides it.
            ScreenManager.ShowLoadingIndicator(true);
            model.BuyMoneyProduct(productId, OnCompleteBuyProduct, OnCancelBuyProduct, OnErrorBuyProduct);
        }

        private void OnCompleteBuyProduct(string successMessage)
        {
            ScreenManager.UpdateHeader();
            // The header updates first, and the list rebuilds only when the success alert is
            // closed.
            PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, successMessage, RefreshProductList);
            ScreenManager.HideLoadingIndicator();
        }

        private void OnCancelBuyProduct()
        {
            // On cancel the list rebuilds at once with no popup.
            RefreshProductList();
            ScreenManager.HideLoadingIndicator();
        }

        private void OnErrorBuyProduct(string errorMessage)
        {
            // Errors show an alert, and the list rebuilds once that alert is closed.
            PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, errorMessage, RefreshProductList);
            ScreenManager.HideLoadingIndicator();
        }

        private void RefreshProductList()
        {
            // Rebuilds from model.MoneyProduct.Products each time, so the list reflects whatever
            // the model holds after a purchase.
            productList.Clear();
            productList.Provider = new CellProvider(model.MoneyProduct.Products, OnSelectMoneyProduct);
            productList.Populate(0);
        }
    }
}
