/*
 * Opens one popup holding a filter content and a sort content. The sort content receives sortInfo,
 * onClosed and the filter content's DecideFilter method as a callback.
 */
using System;
using Product.View.Model;

namespace Product.View.Parts
{
    public class CardFilterAndSortParts
    {
        public static void Show(UnitFilterInfo filterInfo, UnitSortInfo sortInfo, Action onClosed)
        {
            var filter = new CardFilterContent(filterInfo);
            var option = new CardSortContent(sortInfo, onClosed, filter.DecideFilter);
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, new IPopup[] {filter, option});
        }
    }
}
