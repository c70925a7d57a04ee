/*
 * A red, single-button popup telling the user that an update is required, with a button that opens
 * the given URL. The body is a SimplePopupParts showing a fixed description key. Its height comes
 * from the parts once they exist. The popup's own close is never called, and pressing the button
 * only opens the URL.
 */
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class ForceUpdateContent : PopupContentBase
    {
        SimplePopupParts content = null;
        ButtonSoundType[] buttonSound;
        private string url = string.Empty;

        public ForceUpdateContent(string url, bool isOpenDb)
        {
            this.url = url;
            // The button sound is decided once here. The first button plays Ok only when isOpenDb
            // is true and is silent otherwise. The unused second slot is always None.
            buttonSound = new ButtonSoundType[] { isOpenDb ? ButtonSoundType.Ok : ButtonSoundType.None, ButtonSoundType.None };
        }

        public override string ContentPath { get { return "Common/PopupParts/SimplePopupParts"; } }
        public override float ParentWidth { get { return 544.0f; } }
        public override Vector2 Size
        {
            get
            {
                // The width is the parent width minus 64, which is 544 - 64 = 480.
                float spaceing = ParentWidth - 64;
                // Falls back to a height of 100 until Initialize has found the SimplePopupParts.
                // After that, the height is whatever the parts report.
                float height = content == null ? 100 : content.Height;
                return new Vector2(spaceing, height);
            }
        }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 20); } }
        public override string TitleKey { get { return "UI_TITLE_FORCE_UPDATE"; } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override PopupContentButton[] ButtonTypes { get { return new PopupContentButton[] { PopupContentButton.Positive, PopupContentButton.None }; } }
        /// <summary>
        /// Only one text is given, matching the single Positive button. The second slot in
        /// ButtonTypes is None.
        /// </summary>
        public override string[] ButtonTexts { get { return new string[] { "UI_BUTTON_GO_TO_STORE" }; } }
        public override ButtonSoundType[] ButtonSoundTypes { get { return buttonSound; } }
        public override bool IsUseCustomFont { get { return false; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            content = contentObj.GetComponent<SimplePopupParts>();
            // Passes IsUseCustomFont, which this class overrides to false, so the parts use the
            // same font flag the popup reports.
            content.Initialize("UI_DES_FORCE_UPDATE", IsUseCustomFont, true);
            // Redraws after content is assigned, so that Size now returns content.Height instead
            // of the 100 fallback.
            contentBaseParts.UpdateView();
        }

        public override void OnButton1Click()
        {
            base.OnButton1Click();
            // Does not close the popup, so it stays up after the URL is opened.
            Application.OpenURL(url);
        }
    }
}
