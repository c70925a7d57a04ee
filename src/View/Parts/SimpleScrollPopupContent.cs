/*
 * Scrolling text popup: a blue panel 422 wide whose height the caller chooses. Initialize hands
 * the message key and that same height to SimpleScrollPopupParts, so Size and the parts receive
 * one value.
 */
using UnityEngine;

namespace Product.View.Parts {
    public class SimpleScrollPopupContent : PopupContentBase {
        public override string ContentPath { get { return "Common/PopupParts/SimpleScrollPopupParts"; } }
        public override float ParentWidth { get { return 500f; } }
        public override Vector2 Size { get { return new Vector2(422, this.height); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 42); } }
        public override string TitleKey { get { return titleKey; } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }

        private SimpleScrollPopupParts content;
        private string titleKey = string.Empty;
        private string messageKey = string.Empty;
        /// <summary>
        /// Replaced by the constructor argument, which Size then reports unchanged.
        /// </summary>
        private float height = 200f;

        public SimpleScrollPopupContent(string titleKey, string messageKey, float height) {
            this.titleKey = titleKey;
            this.messageKey = messageKey;
            this.height = height;
        }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            this.content = contentObj.GetComponent<SimpleScrollPopupParts>();
            this.content.Initialize(this.messageKey, this.height);
        }
    }
}
