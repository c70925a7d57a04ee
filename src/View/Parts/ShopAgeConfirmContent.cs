/*
 * Age verification popup for the shop. Initialize gives the shop model and the popup's close
 * action to ShopAgeConfirmParts, so that component can close the popup itself. On close, the parts
 * first get OpenMeneyShop and then DestroyButtons, and only after that does the base close
 * handling run.
 */
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts {
    public class ShopAgeConfirmContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/Shop/ShopAgeConfirmParts"; } }
        public override Vector2 Size { get { return size; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 60); } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override string TitleKey { get { return "UI_TITLE_AGE_VERIFICATION"; } }
        
        private ShopAgeConfirmParts ageConfirmParts;
        private readonly ShopModel model;
        private readonly Vector2 size = new Vector2(544, 480);

        public ShopAgeConfirmContent(ShopModel model) {
            this.model = model;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            ageConfirmParts = contentObj.GetComponent<ShopAgeConfirmParts>();
            ageConfirmParts.Initialize(model, parts.Close);
        }
        
        /// <summary>
        /// ageConfirmParts is assigned only in Initialize, so Initialize must have run before the
        /// popup closes.
        /// </summary>
        public override void OnClosed() {
            this.ageConfirmParts.OpenMeneyShop();
            this.ageConfirmParts.DestroyButtons();
            base.OnClosed();
        }
    }
}
