/*
 * Describes a popup body that lets the user pick a card filter and passes the result back.
 * Initialize hands the current filter in the caller's UnitFilterInfo to the CardFilterParts
 * component found on contentObj. DecideFilter then copies the component's SelectedFilter into that
 * same info object, where the caller can read it.
 */
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
    public class CardFilterContent : PopupContentBase
    {
        private readonly UnitFilterInfo info;
        /// <summary>
        /// Stays null until Initialize runs, so DecideFilter must not be called before Initialize.
        /// </summary>
        private CardFilterParts parts;

        public CardFilterContent(UnitFilterInfo info)
        {
            this.info = info;
        }

        public override string ContentPath { get { return "Parts/Common/CardFilterParts"; } }
        public override float ParentWidth { get { return 584f; } }
        public override Vector2 Size { get { return new Vector2(584f, 245f); } }
        public override RectOffset Padding
        {
            get { return new RectOffset(0, 0, 20, 28); }
        }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override string TitleKey { get { return "UI_TITLE_FILTER_AND_SORT"; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            this.parts = contentObj.GetComponent<CardFilterParts>();
            // The view starts from the filter currently stored in info, not from a blank
            // selection.
            this.parts.Initialize(info.Filter);
        }

        public void DecideFilter()
        {
            // Writes the selection into the shared info object instead of returning it. Calling
            // this again overwrites the previous choice.
            info.Filter = parts.SelectedFilter;
        }
    }
}
