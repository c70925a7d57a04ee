/*
 * Cancel and OK confirmation popup used for two shop purchases: stamina recovery and card limit
 * expansion. Each constructor copies the same set of display values from its own product info type
 * and picks the matching title key. The values are the confirm message, Amount and ConsumedAmount,
 * the name, and a before and after count. Initialize passes them to ShopSimpleConfirmParts and
 * keeps the popup's close action. Cancel only closes; OK runs onClickOk and then closes.
 */
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts {
    public class ShopSimpleConfirmContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/Shop/ShopSimpleConfirmParts"; } }
        public override Vector2 Size { get { return size; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 30); } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override string TitleKey { get { return titleKey; } }
        public override PopupContentButton[] ButtonTypes { get { return new PopupContentButton[] { PopupContentButton.Negative, PopupContentButton.Positive }; } }
        public override string[] ButtonTexts { get { return new string[] { "UI_BUTTON_CANCEL", "UI_BUTTON_OK" }; } }
        public override ButtonSoundType[] ButtonSoundTypes { get { return new ButtonSoundType[] { ButtonSoundType.Cancel, ButtonSoundType.Ok }; } }

        /// <summary>
        /// Set by the constructor to match the product kind, and returned by TitleKey.
        /// </summary>
        private readonly string titleKey;
        private string confirmText;
        private int beforeAmount;
        private int afterAmount;
        private string productName;
        private int productBeforeCount;
        private int productAfterCount;
        private readonly Action onClickOk;
        private Action closeAction;
        private readonly Vector2 size = new Vector2(500, 220);

        public ShopSimpleConfirmContent(ShopRepairStaminaProductInfo.ProductInfo info, Action onClickOk) {
            this.titleKey = "UI_TITLE_SHOP_STAMINA";
            this.confirmText = info.ConfirmMessage;
            // beforeAmount and afterAmount take Amount and ConsumedAmount. The count pair takes
            // BeforeStamina and AfterStamina.
            this.beforeAmount = info.Amount;
            this.afterAmount = info.ConsumedAmount;
            this.productName = info.Name;
            this.productBeforeCount = info.BeforeStamina;
            this.productAfterCount = info.AfterStamina;
            this.onClickOk = onClickOk;
        }

        public ShopSimpleConfirmContent(ShopCardLimitExpandProductInfo info, Action onClickOk) {
            this.titleKey = "UI_TITLE_SHOP_EXPANSION";
            this.confirmText = info.ConfirmMessage;
            this.beforeAmount = info.Amount;
            this.afterAmount = info.ConsumedAmount;
            this.productName = info.Name;
            // Here the count pair takes BeforeCardLimit and AfterCardLimit instead of stamina.
            this.productBeforeCount = info.BeforeCardLimit;
            this.productAfterCount = info.AfterCardLimit;
            this.onClickOk = onClickOk;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            this.closeAction = parts.Close;
            var temp = contentObj.GetComponent<ShopSimpleConfirmParts>();
            // The arguments go in this order: message, the two amounts, the product name, then the
            // two product counts.
            temp.Initialize(this.confirmText, this.beforeAmount, this.afterAmount, this.productName,
                this.productBeforeCount, this.productAfterCount);
        }

        public override void OnButton1Click() {
            this.closeAction.SafeInvoke();
        }

        public override void OnButton2Click() {
            // onClickOk runs before closeAction, while the popup is still open.
            this.onClickOk.SafeInvoke();
            this.closeAction.SafeInvoke();
        }
    }
}
