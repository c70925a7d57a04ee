/*
 * Card limit expansion popup for the shop: a fixed 544 by 520 red panel. Initialize passes the
 * shop model and the popup's close action to ShopCardLimitExpandParts. This class has no button
 * handlers of its own, so that component does the rest.
 */
using System;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts {
    public class ShopCardLimitExpandContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/Shop/ShopCardLimitExpandParts"; } }
        public override Vector2 Size { get { return size; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 60); } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override string TitleKey { get { return "UI_TITLE_SHOP_EXPANSION"; } }

        private readonly ShopModel model;
        private readonly Action onClickOk;
        private readonly Vector2 size = new Vector2(544, 520);

        public ShopCardLimitExpandContent(ShopModel model) {
            this.model = model;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            var temp = contentObj.GetComponent<ShopCardLimitExpandParts>();
            // parts.Close is handed over so that the component can dismiss the popup itself.
            temp.Initialize(model, parts.Close);
        }
    }
}
