/*
 * Describes a popup body that shows a character profile with a fixed size, padding, colour and
 * title key. Initialize finds a CharacterProfileParts component on contentObj and passes it the
 * profile info from the constructor.
 */
using UnityEngine;

namespace Product.View.Parts
{
    public class CharacterProfileContent : PopupContentBase
    {
        /// <summary>
        /// Typed as an interface, so any profile source that implements it can be shown.
        /// </summary>
        private readonly ICharacterProfileInfo info;

        public CharacterProfileContent(ICharacterProfileInfo info)
        {
            this.info = info;
        }

        public override string ContentPath { get { return "Parts/Common/CharacterProfileParts"; } }
        /// <summary>
        /// Width 585 here matches Size.x, unlike the 584 used by the sibling contents.
        /// </summary>
        public override float ParentWidth { get { return 585f; } }
        public override Vector2 Size { get { return new Vector2(585f, 567f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 28); } }
        public override string TitleKey { get { return "UI_TITLE_PROFILE"; } }

        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            contentObj.GetComponent<CharacterProfileParts>().Initialize(info);
        }
    }
}
