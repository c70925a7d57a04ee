/*
 * Describes a popup body that shows a card's status. Initialize finds a CardStatusParts component
 * on contentObj and passes it both the CardStatusInfo from the constructor and this popup's Size.
 */
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
    public class CardStatusContent : PopupContentBase
    {
        private readonly CardStatusInfo info;

        public CardStatusContent(CardStatusInfo info)
        {
            this.info = info;
        }

        public override string ContentPath { get { return "Parts/Common/CardStatusParts"; } }
        public override float ParentWidth { get { return 584f; } }
        public override Vector2 Size { get { return new Vector2(584f, 354f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 28); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }
        public override string TitleKey { get { return "UI_TITLE_CARD_STATUS_DETAIL"; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            var component = contentObj.GetComponent<CardStatusParts>();
            // Passing Size gives the component the same 584 by 354 area the popup reserves, so the
            // two stay in step if Size changes.
            component.Initialize(info, Size);
        }
    }
}
