/*
 * A blue rank-up popup that passes a QuestResultExpInfo to QuestResultStatusParts for display. It
 * calls the caller's onClosed action after the popup has closed and its base parts have been
 * disposed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product;

namespace Product.View.Parts
{
    public class QuestResultStatusContent : PopupContentBase
    {
        private Model.QuestResultExpInfo expInfo;
        private Action onClosed;

        public QuestResultStatusContent(Model.QuestResultExpInfo expInfo, Action onClosed)
        {
            this.expInfo = expInfo;
            this.onClosed = onClosed;
        }

        public override string ContentPath { get { return "Parts/QuestResultStatusParts"; } }
        public override Vector2 Size { get { return new Vector2(544, 250); } }

        /// <summary>
        /// The bottom padding is 0, unlike the 20 used at the top.
        /// </summary>
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 0); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }
        public override string TitleKey { get { return "UI_TITLE_RANK_UP"; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);

            QuestResultStatusParts content = contentObj.GetComponent<QuestResultStatusParts>();
            content.Initialize(expInfo);
        }

        public override void OnClosed()
        {
            // Disposal comes first, so the caller's action runs with the popup already torn down.
            base.OnClosed();

            onClosed.SafeInvoke();
        }
    }
}
