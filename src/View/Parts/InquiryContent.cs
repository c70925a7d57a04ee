/*
 * A red, 550 by 870 popup that shows a support inquiry form built from an InquiryInfo. It has no
 * button overrides, so the base defaults apply. Initialize hands the info to InquiryParts and then
 * redraws.
 */
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
    public class InquiryContent : PopupContentBase
    {
        /// <summary>
        /// One shared value keeps ParentWidth and Size in step. The parent width is size.x, which
        /// is 550.
        /// </summary>
        readonly Vector2 size = new Vector2(550f, 870f);
        private readonly InquiryInfo info;

        public InquiryContent(InquiryInfo info)
        {
            this.info = info;
        }

        public override string ContentPath { get { return "Parts/Support/InquiryParts"; } }
        public override float ParentWidth { get { return size.x; } }
        public override Vector2 Size { get { return size; } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 30, 60); } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }

        public override string TitleKey { get { return "UI_TITLE_CONTACT"; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);

            InquiryParts content = contentObj.GetComponent<InquiryParts>();
            content.Initialize(info);
            // Redraws once the parts have been filled in.
            contentBaseParts.UpdateView();
        }
    }
}
