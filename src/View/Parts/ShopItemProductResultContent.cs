/*
 * Result popup after an item purchase: a blue 544 by 180 panel. It passes the
 * ShopItemProductBuyResultInfo from its constructor to ShopItemProductResultParts for display. It
 * overrides no button settings or click handlers.
 */
using UnityEngine;

namespace Product.View.Parts {

    using Model;

    public class ShopItemProductResultContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/Shop/ShopItemProductResultParts"; } }
        public override Vector2 Size { get { return size; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 60); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }
        public override string TitleKey { get { return "UI_TITLE_BUY_ITEM"; } }

        private readonly ShopItemProductBuyResultInfo info;
        private readonly Vector2 size = new Vector2(544, 180);

        public ShopItemProductResultContent(ShopItemProductBuyResultInfo info) {
            this.info = info;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            var temp = contentObj.GetComponent<ShopItemProductResultParts>();
            temp.Initialize(this.info);
        }
    }
}
