/*
 * Describes a popup body that shows a card's skill details. It fixes the size, padding, colour and
 * title key. Initialize looks up a CardSkillDetailParts component on contentObj after base setup
 * and passes it the CardSkillInfo that was given to the constructor.
 */
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
    public class CardSkillDetailContent : PopupContentBase
    {
        private readonly CardSkillInfo info;

        public CardSkillDetailContent(CardSkillInfo info)
        {
            this.info = info;
        }

        public override string ContentPath { get { return "Parts/Common/CardSkillDetailParts"; } }
        public override float ParentWidth { get { return 584f; } }
        public override Vector2 Size { get { return new Vector2(584f, 200f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 28); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }
        public override string TitleKey { get { return "UI_TITLE_CARD_TALENT_DETAIL"; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            var component = contentObj.GetComponent<CardSkillDetailParts>();
            // The info object is passed through without being read here, so the parts component
            // alone decides what to display.
            component.Initialize(info);
        }
    }
}
