/*
 * Builds the stamina recovery panel from a ShopModel. When the product uses money, a single
 * product cell is shown directly. Otherwise the item products are fed to a fixed-size list through
 * the nested CellProvider, and the list is populated one frame later. Selecting a product first
 * asks the model for a dry run result. Depending on that result, the flow stops with an alert,
 * shows the age confirmation, or opens a confirm popup whose accept action calls
 * ExecuteRepairStamina. The onSelectProduct callback given to Initialize runs after each of these
 * three outcomes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// ショップ：スタミナ回復
    /// </summary>
    public class ShopRepairStaminaParts : MonoBehaviour
    {
        [SerializeField] private BasicText infoText;
        [SerializeField] private ShopRepairStaminaProductParts moneyRoot;
        [SerializeField] private GameObject itemRoot;
        [SerializeField] private BasicFixedSizeList itemList;

        private ShopModel model;
        private Action onSelectProduct;

        public void Initialize(ShopModel model, Action onSelectProduct, Vector2 windowSize)
        {
            this.model = model;
            this.onSelectProduct = onSelectProduct;

            var isUseMoney = model.RepairStaminaProduct.IsUseMoney;
            // Both the explanatory text key and the visible root follow IsUseMoney, so exactly one
            // of the money root and the item root is active.
            infoText.DicKey = isUseMoney ? "UI_DES_RECOVER_USE_MONEY" : "UI_DES_RECOVER_USE_ITEM";
            moneyRoot.gameObject.SetActive(isUseMoney);
            itemRoot.SetActive(!isUseMoney);

            (transform as RectTransform).sizeDelta = windowSize;

            if (isUseMoney)
            {
                // In money mode only the first entry of Products is used, so Products must hold at
                // least one entry; index 0 keeps that cell's top line hidden.
                moneyRoot.Initialize(model.RepairStaminaProduct.Products[0], OnSelectProduct, 0);
                return;
            }
            
            itemList.Provider = new CellProvider(model.RepairStaminaProduct.Products, OnSelectProduct);

            // Population is deferred through a coroutine, which runs on this MonoBehaviour.
            StartCoroutine(PopulateProductList());
        }

        private IEnumerator PopulateProductList()
        {
            // Skips one frame, so Populate runs in the frame after Initialize rather than during
            // it.
            yield return null;

            itemList.Populate(0);
        }

        private void OnSelectProduct(ShopRepairStaminaProductInfo.ProductInfo product)
        {
            // The dry run result is checked for full stamina before NotEnough, so full stamina is
            // reported even when money is also short.
            var info = model.RepairStaminaDryrun(product.ItemMId);
            if (info.IsAlreadyMaxStamina)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_STAMINA_FULL_ERROR", true, true);
                onSelectProduct.SafeInvoke();
                return;
            }

            // A shortfall leads to the age confirmation only in money mode; in item mode a
            // NotEnough result falls through to the confirm popup.
            if (model.RepairStaminaProduct.IsUseMoney && info.NotEnough)
            {
                ShopAgeConfirmParts.Show("UI_TITLE_SHOP_STAMINA", model);
                onSelectProduct.SafeInvoke();
                return;
            }

            // The repair itself runs only when the confirm content invokes this callback.
            var content =
                new ShopSimpleConfirmContent(product, () => { ExecuteRepairStamina(product); });
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, content);
            onSelectProduct.SafeInvoke();
        }

        private void ExecuteRepairStamina(ShopRepairStaminaProductInfo.ProductInfo product)
        {
            // The loading indicator stays up until the model's response callback hides it.
            ScreenManager.ShowLoadingIndicator(true);
            
            model.RepairStamina(product.ItemMId, res =>
            {
                ScreenManager.HideLoadingIndicator();

                // The response is checked for full stamina again even though the dry run passed;
                // in that case neither the header update nor the result popup happens.
                if (res.IsAlreadyMaxStamina)
                {
                    PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_STAMINA_FULL_ERROR", true, true);
                    return;
                }
                
                ScreenManager.UpdateHeader();
                PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new ShopSimpleResultContent(res));
            });
        }

        private class CellProvider : ICellProvider
        {
            private readonly List<ShopRepairStaminaProductInfo.ProductInfo> products;
            private readonly Action<ShopRepairStaminaProductInfo.ProductInfo> onSelectProduct;
            
            /// <summary>
            /// Every stamina cell has the same 450 by 200 size.
            /// </summary>
            private readonly Vector2 size = new Vector2(450f, 200f);

            public CellProvider(List<ShopRepairStaminaProductInfo.ProductInfo> products, 
                Action<ShopRepairStaminaProductInfo.ProductInfo> onSelectProduct)
            {
                this.products = products;
                this.onSelectProduct = onSelectProduct;
            }

            public int Len { get { return products.Count; } }
            public Vector2 Size { get { return size; } }

            public RectTransform GetCell(int index)
            {
                // Indexes outside 0 to Len - 1 return null instead of a cell.
                if (index < 0 || Len <= index)
                    return null;

                // Each cell is taken synchronously by path under the current screen's cache key
                // and goes back to the recycle pool in ReturnCell. The list index is forwarded so
                // that only the first cell hides its top line.
                var cell = ResourceManager.GetSync<GameObject>("Parts/Shop/ShopRepairStaminaProductParts", ScreenManager.CurrentScreen.CacheKey);
                var parts = cell.GetComponent<ShopRepairStaminaProductParts>();
                parts.Initialize(products[index], onSelectProduct, index);
                return parts.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}
