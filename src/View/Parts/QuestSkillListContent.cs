/*
 * Popup content that shows a quest card's skill list. The constructor keeps the card info, and
 * Initialize hands it to the QuestSkillListParts component on the created content object. The
 * popup height starts at 522, is replaced by the height the parts measure, and the base parts then
 * re-lay out the popup.
 */
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts {

    public class QuestSkillListContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/QuestSkillListParts"; } }
        public override float ParentWidth { get { return 584f; } }
        public override Vector2 Size { get { return new Vector2(584f, height); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }
        public override string TitleKey { get { return "UI_TITLE_CARD_TALENT_DETAIL"; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 10, 28); } }
        public override float Spaceing { get { return 12f; } }

        private QuestSkillListParts content;
        private IQuestCardInfo info;
        /// <summary>
        /// Fallback height that Size reports until Initialize reads the real height from the parts.
        /// </summary>
        private float height = 522f;

        public QuestSkillListContent(IQuestCardInfo info) {
            this.info = info;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            content = contentObj.GetComponent<QuestSkillListParts>();
            content.Initialize(info);
            // Size reads this field, so it has to be updated before UpdateView re-lays out the
            // popup with the new height.
            height = content.Height;
            contentBaseParts.UpdateView();
        }
    }
}
