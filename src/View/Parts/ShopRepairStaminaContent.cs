/*
 * Stamina recovery popup for the shop, sized according to the product. Initialize passes the shop
 * model, the popup's close action and that size to ShopRepairStaminaParts.
 */
using UnityEngine;

namespace Product.View.Parts {
    
    using Model;

    public class ShopRepairStaminaContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/Shop/ShopRepairStaminaParts"; } }
        public override Vector2 Size { get { return size; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 40); } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override string TitleKey { get { return "UI_TITLE_SHOP_STAMINA"; } }
        
        private readonly Vector2 size;
        private readonly ShopModel model;

        public ShopRepairStaminaContent(ShopModel model) {
            this.model = model;
            // The size is fixed once, here, from RepairStaminaProduct.IsUseMoney: 544 by 320 when
            // true, 544 by 520 otherwise. Later changes to the model do not resize the popup.
            size = this.model.RepairStaminaProduct.IsUseMoney ? new Vector2(544, 320) : new Vector2(544, 520);
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            var temp = contentObj.GetComponent<ShopRepairStaminaParts>();
            temp.Initialize(model, parts.Close, this.size);
        }
    }
}
