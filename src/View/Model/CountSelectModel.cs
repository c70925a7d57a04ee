/*
 * Builds the amount choices for an item-use picker, stepping by 1 up to 20 and by 5 after that,
 * and keeps one choice marked as selected.
 */
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    public class CountSelectModel
    {
        const int RangeUpThreshold = 20;

        const int RangeUpCount = 5;

        CountSelectInfo currentSelect;

        public CountSelectModel(int maxCount)
        {
            this.InfoList = new List<CountSelectInfo>(maxCount);

            int count = 1;

            string text = Localizer.Localize("UI_BUTTON_USE_ITEM_AMOUNT");
            
            while (count <= maxCount)
            {
                this.InfoList.Add(new CountSelectInfo(count, text));

                // Example with maxCount 32: choices run 1 through 20 by ones, then 25 and 30; 35
                // exceeds 32 and ends the loop.
                count += count >= RangeUpThreshold ? RangeUpCount : 1;
            }

            // Appends maxCount when the stepping skipped it, so 32 follows 30 as the last choice;
            // maxCount must be at least 1 because the last entry is read here.
            if (this.InfoList[this.InfoList.Count - 1].Count < maxCount)
            {
                this.InfoList.Add(new CountSelectInfo(maxCount, text));
            }
        }

        public List<CountSelectInfo> InfoList { get; private set; }
        
        public void SelectCount(CountSelectInfo selectInfo)
        {
            if (this.currentSelect != null)
            {
                this.currentSelect.IsSelected = false;
            }

            this.currentSelect = selectInfo;

            // The previous choice is cleared first, so at most one CountSelectInfo holds
            // IsSelected at a time through this method.
            this.currentSelect.IsSelected = true;
        }
    }
}
