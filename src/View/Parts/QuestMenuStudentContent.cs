/*
 * A quest-menu popup with no title and zero padding. It shows a QuestMenuStudentParts for the
 * given QuestMenuInfo. It passes its own Giveup method to the parts, and the give-up control there
 * both closes the popup and runs the caller's give-up action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class QuestMenuStudentContent : PopupContentBase
    {
        private View.Model.QuestMenuInfo info;
        private QuestMenuStudentParts content;
        private Action giveupAction;

        Action closeAction;

        public QuestMenuStudentContent(View.Model.QuestMenuInfo info, Action giveupAction) : base()
        {
            this.info = info;
            this.giveupAction = giveupAction;
        }

        public override string ContentPath { get { return "Parts/QuestMenuStudentParts"; } }
        public override float ParentWidth { get { return 584.0f; } }
        public override Vector2 Size { get { return new Vector2(584f, 354f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 0, 0); } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            closeAction = parts.Close;
            content = contentObj.GetComponent<QuestMenuStudentParts>();
            // Giveup is handed to the parts as the give-up handler. It depends on closeAction,
            // which was assigned just above.
            content.Initialize(info, Giveup);
        }

        /// <summary>
        /// The popup is closed first, then the caller's action runs.
        /// </summary>
        private void Giveup()
        {
            closeAction.SafeInvoke();
            giveupAction.SafeInvoke();
        }
    }
}
