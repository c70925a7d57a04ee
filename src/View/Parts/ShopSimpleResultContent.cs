/*
 * Result popup after a stamina recovery or a card limit expansion, shown through
 * ShopSimpleResultParts. Each constructor sets only the info field for its own case, plus the
 * matching title key. Initialize picks the parts overload by checking which field is set.
 */
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts {
    public class ShopSimpleResultContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/Shop/ShopSimpleResultParts"; } }
        public override Vector2 Size { get { return size; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 30); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }
        public override string TitleKey { get { return titleKey; } }

        private readonly string titleKey;
        private readonly ShopRepairStaminaResultInfo repairStaminaResultInfo;
        /// <summary>
        /// Set only by the card limit constructor, so it stays false for stamina results.
        /// </summary>
        private readonly bool isStudentCardLimitExpand;
        private readonly ShopCardLimitExpandResultInfo cardLimitExpandResultInfo;
        private readonly Vector2 size = new Vector2(500, 100);

        public ShopSimpleResultContent(ShopRepairStaminaResultInfo info) {
            this.titleKey = "UI_TITLE_SHOP_STAMINA";
            this.repairStaminaResultInfo = info;
        }

        public ShopSimpleResultContent(ShopCardLimitExpandResultInfo info, bool isStudent) {
            this.titleKey = "UI_TITLE_SHOP_EXPANSION";
            this.cardLimitExpandResultInfo = info;
            this.isStudentCardLimitExpand = isStudent;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            var temp = contentObj.GetComponent<ShopSimpleResultParts>();
            // A non-null stamina result takes priority. Otherwise the card limit result and the
            // isStudent flag are passed on. So the stamina constructor given null info falls
            // through to the card limit overload with a null result.
            if (this.repairStaminaResultInfo != null) {
                temp.Initialize(repairStaminaResultInfo);
                return;
            }
            temp.Initialize(cardLimitExpandResultInfo, this.isStudentCardLimitExpand);
        }
    }
}
