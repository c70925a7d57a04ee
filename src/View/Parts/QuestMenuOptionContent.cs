/*
 * A settings popup for the quest menu that lets QuestMenuOptionParts show the given QuestMenuInfo.
 * When the popup closes, the same info object is passed to the save callback, so whatever state it
 * holds then is what gets saved. It defines no buttons, so closing happens outside this class.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class QuestMenuOptionContent : PopupContentBase
    {
        private Model.QuestMenuInfo info;
        private QuestMenuOptionParts content;
        private Action<Model.QuestMenuInfo> saveAction;

        public QuestMenuOptionContent(Model.QuestMenuInfo info, Action<Model.QuestMenuInfo> saveAction) : base()
        {
            this.info = info;
            this.saveAction = saveAction;
        }

        public override string ContentPath { get { return "Parts/QuestMenuOptionParts"; } }
        public override float ParentWidth { get { return 584.0f; } }
        public override Vector2 Size { get { return new Vector2(584f, 348f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 20); } }
        public override string TitleKey { get { return "UI_TITLE_SETTINGS"; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            content = contentObj.GetComponent<QuestMenuOptionParts>();
            content.Initialize(info);
        }

        /// <summary>
        /// The base parts are disposed before saving, and saving happens on every close, with no
        /// separate OK step.
        /// </summary>
        public override void OnClosed()
        {
            base.OnClosed();
            saveAction.SafeInvoke(info);
        }
    }
}
