/*
 * Describes a full-height popup body for a character pose view, with zero padding and no title key
 * of its own. Initialize keeps the CharacterPosePopupParts component it finds on contentObj.
 * OnClosed uses that stored component, so Initialize must have run before the popup closes.
 */
using UnityEngine;

namespace Product.View.Parts
{
    public class CharacterPosePopupContent : PopupContentBase
    {
        private readonly CharacterPoseInfo info;
        private CharacterPosePopupParts parts;

        public CharacterPosePopupContent(CharacterPoseInfo info)
        {
            this.info = info;
        }

        public override string ContentPath { get { return "Parts/Common/CharacterPosePopupParts"; } }
        public override float ParentWidth { get { return 584f; } }
        /// <summary>
        /// The height of 1045 plus the zero padding means the content fills the popup's whole inner
        /// area.
        /// </summary>
        public override Vector2 Size { get { return new Vector2(584f, 1045f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 0, 0); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            this.parts = contentObj.GetComponent<CharacterPosePopupParts>();
            this.parts.Initialize(info);
        }

        public override void OnClosed()
        {
            // The base class handles closing first, and only then is the parts component notified.
            // If Initialize never ran, parts is still null at this point.
            base.OnClosed();
            parts.OnClose();
        }
    }
}
