/*
 * Settings popup for the story menu. StoryMenuOptionParts is initialized with the StoryMenuInfo
 * given to the constructor. When the popup closes, the info held by this content is passed to
 * saveAction.
 */
using System;
using UnityEngine;


namespace Product.View.Parts {

    using Model;

    public class StoryMenuOptionContent : PopupContentBase {
        public override string ContentPath { get { return "Parts/Story/MenuOptionParts"; } }
        public override float ParentWidth { get { return 584f; } }
        public override Vector2 Size { get { return new Vector2(584f, 520f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 20); } }
        public override string TitleKey { get { return "UI_TITLE_SETTINGS"; } }

        private StoryMenuInfo info;
        private StoryMenuOptionParts content;
        private Action<StoryMenuInfo> saveAction;

        public StoryMenuOptionContent(StoryMenuInfo info, Action<StoryMenuInfo> saveAction) { 
            this.info = info;
            this.saveAction = saveAction;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            this.content = contentObj.GetComponent<StoryMenuOptionParts>();
            this.content.Initialize(this.info);
        }

        public override void OnClosed() {
            base.OnClosed();
            // Saving happens on every close, after the base close handling. This class defines no
            // cancel path that would skip it.
            this.saveAction.SafeInvoke(info);
        }
    }
}
