/*
 * Popup content that shows a quest card's status, with a fixed size, padding, colour, title key
 * and prefab path given by the overrides. Initialize runs the base setup first, then finds the
 * QuestCardStatusParts component on contentObj and passes it the card. OnClosed clears that
 * component before the base close logic runs.
 */
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// クエスト中のカード詳細ポップアップ（ステータス）
    /// 生徒・妖怪のどちらのカードも表示する
    /// </summary>
    public class QuestCardStatusContent : PopupContentBase
    {
        /// <summary>
        /// Set once and handed to the parts during Initialize.
        /// </summary>
        private readonly IQuestCardInfo info;
        /// <summary>
        /// Null until Initialize runs, which is why OnClosed checks it.
        /// </summary>
        private QuestCardStatusParts content;

        public QuestCardStatusContent(IQuestCardInfo info)
        {
            this.info = info;
        }

        public override string ContentPath { get { return "Parts/QuestCardStatusParts"; } }
        public override float ParentWidth { get { return 584f; } }
        public override Vector2 Size { get { return new Vector2(584f, 354f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 28); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }
        public override string TitleKey { get { return "UI_TITLE_CARD_STATUS_DETAIL"; } }

        public override void Initialize(BasePopupParts parts)
        {
            // Runs before contentObj is read on the next line.
            base.Initialize(parts);
            content = contentObj.GetComponent<QuestCardStatusParts>();
            content.Initialize(info);
        }

        public override void OnClosed()
        {
            // The card image was loaded into the unit card cache; it is released with the popup.
            if (content != null)
            {
                content.Clear();
            }
            base.OnClosed();
        }
    }
}
