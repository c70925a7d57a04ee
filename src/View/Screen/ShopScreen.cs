/*
 * Shop hub screen with four entries: the money shop behind an age check, stamina repair, card
 * limit expansion and the item shop. One ShopModel is created each time the screen becomes active
 * and is handed to every popup and child screen it opens, so they all share that model. The Loader
 * only loads the background and the item and shop UI bundles under the shop cache key. Stamina
 * repair is also exposed as a static method that makes its own model when none is given.
 */
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using UnityEngine;

namespace Product.View.Screen
{
    public class ShopScreen : BaseScreen
    {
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

            public void Load()
            {
                count = 0;
                // Done once all three loads have called back.
                total = 3;
                // Loads go under this screen's key (it is added with ResourceCacheKey.Shop), where
                // OnPreactive reads the background; the screen current at Load time is the caller.
                ResourceManager.LoadAsync<Texture2D>("bg001|album_bg", ResourceCacheKey.Shop, delegate
                {
                    count++;
                });
                ResourceManager.LoadAsync("ui_item", ResourceCacheKey.Shop, delegate
                {
                    count++;
                });
                ResourceManager.LoadAsync("ui_shop", ResourceCacheKey.Shop, delegate
                {
                    count++;
                });
            }
        }

        [SerializeField] private BasicButton moneyShopButton, staminaRepairButton, cardLimitExpandButton, itemShopButton;

        private ShopModel model;

        private void Awake()
        {
            // The editor wired each button to its OnClick handler.
            moneyShopButton.ClickHandler.AddListener(OnClickMoneyShop); staminaRepairButton.ClickHandler.AddListener(OnClickStaminaRepair);
            cardLimitExpandButton.ClickHandler.AddListener(OnClickCardLimitExpand); itemShopButton.ClickHandler.AddListener(OnClickItemShop);
        }

        /// <summary>
        /// Callable without this screen. A null model is replaced by a new ShopModel, and both
        /// choices in the popup use that one instance: the first callback picks the non-money
        /// repair, the second the money one.
        /// </summary>
        public static void ShowRepairStamina(ShopModel model = null)
        {
            model = (model ?? new ShopModel());
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new ShopRepairStaminaTopContent(delegate
            {
                SelectRepairStaminaProduct(model, false);
            }, delegate
            {
                SelectRepairStaminaProduct(model, true);
            }));
        }

        public override void OnPreactive()
        {
            ScreenManager.AddBackground("bg001|album_bg", CacheKey);
            // A new model is made on every activation, so no model state from an earlier visit
            // carries over.
            model = new ShopModel();
        }

        public void OnClickMoneyShop()
        {
            ShopAgeConfirmParts.Show(model);
        }

        public void OnClickStaminaRepair()
        {
            ShowRepairStamina(model);
        }

        public void OnClickCardLimitExpand()
        {
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new ShopCardLimitExpandContent(model));
        }

        public void OnClickItemShop()
        {
            // The item shop Loader gets this screen's model and the default MoneyProduct tab, and
            // the screen is added under the shop cache key.
            ScreenManager.AddScreen(ScreenRoot.Content, new ShopItemProductScreen.Loader(model), "Screen/ShopItemProductScreen", ResourceCacheKey.Shop);
        }

        private static void SelectRepairStaminaProduct(ShopModel model, bool isUseMoney)
        {
            // The repair type is set on the model before its result is checked. Full stamina shows
            // only an alert; otherwise the repair popup opens with the same model.
            model.SelectRepairStaminaType(isUseMoney);
            if (model.RepairStaminaProduct.IsAlreadyMaxStamina)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_STAMINA_FULL_ERROR");
            }
            else
            {
                PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new ShopRepairStaminaContent(model));
            }
        }
    }
}
