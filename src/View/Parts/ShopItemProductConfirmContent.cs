/*
 * Confirmation popup shown before buying an item. It displays the amount and the product through
 * ShopItemProductConfirmParts and offers cancel and OK buttons. Initialize keeps the popup's close
 * action. Cancel only closes. OK first runs the onClickOk callback given to the constructor and
 * then closes.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts {
    public class ShopItemProductConfirmContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/Shop/ShopItemProductConfirmParts"; } }
        public override Vector2 Size { get { return size; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 30); } }
        public override float Spaceing { get { return 32f; } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override string TitleKey { get { return "UI_TITLE_BUY_ITEM"; } }
        public override PopupContentButton[] ButtonTypes { get { return new PopupContentButton[] { PopupContentButton.Negative, PopupContentButton.Positive }; } }
        public override string[] ButtonTexts { get { return new string[] { "UI_BUTTON_CANCEL", "UI_BUTTON_OK" }; } }
        public override ButtonSoundType[] ButtonSoundTypes { get { return new ButtonSoundType[] { ButtonSoundType.Cancel, ButtonSoundType.Ok }; } }

        private readonly int amount;
        private readonly ShopItemProductInfo.ProductInfo productInfo;
        private readonly Action onClickOk;
        private Action closeAction;
        private readonly Vector2 size = new Vector2(588, 188);

        public ShopItemProductConfirmContent(int amount, ShopItemProductInfo.ProductInfo productInfo, Action onClickOk) {
            this.amount = amount;
            this.productInfo = productInfo;
            this.onClickOk = onClickOk;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            // Kept so that both button handlers can close the popup.
            this.closeAction = parts.Close;
            var temp = contentObj.GetComponent<ShopItemProductConfirmParts>();
            temp.Initialize(this.amount, productInfo);
        }
        
        public override void OnButton1Click() {
            // Cancel closes the popup without invoking onClickOk.
            this.closeAction.SafeInvoke();
        }
        
        public override void OnButton2Click() {
            // The purchase callback runs before closing, so it runs while the popup is still open.
            this.onClickOk.SafeInvoke();
            this.closeAction.SafeInvoke();
        }
    }
}
