/*
 * Two-choice popup opened on stamina recovery, shown through ShopRepairStaminaTopParts. Initialize
 * wraps each constructor callback, so choosing an option runs its callback and then closes the
 * popup.
 */
using System;
using UnityEngine;

namespace Product.View.Parts {
    
    public class ShopRepairStaminaTopContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/Shop/ShopRepairStaminaTopParts"; } }
        public override Vector2 Size { get { return size; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 30); } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override string TitleKey { get { return "UI_TITLE_SHOP_STAMINA"; } }

        private readonly Action onClickItem;
        private readonly Action onClickMoney;
        private readonly Vector2 size = new Vector2(544, 240);

        public ShopRepairStaminaTopContent(Action onClickItem, Action onClickMoney) {
            this.onClickItem = onClickItem;
            this.onClickMoney = onClickMoney;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            var temp = contentObj.GetComponent<ShopRepairStaminaTopParts>();
            // Each wrapper calls its callback before parts.Close, so the callback runs while this
            // popup is still open. The lambdas capture the parts argument for that close.
            temp.Initialize(() => {
                onClickItem.SafeInvoke();
                parts.Close();
            }, () => {
                onClickMoney.SafeInvoke();
                parts.Close();
            });
        }
    }
}
