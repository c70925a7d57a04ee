/*
 * Display name and amount for an item received from the present box. Tag items get their name
 * wrapped in a localized format.
 */
using System;

namespace Product.DM
{
    public class PresentReceiveItemVO
    {
        public PresentReceiveItemVO(int itemMId, int amount)
        {
            ItemVO itemVO = new ItemVO(itemMId, 0);
            Name = itemVO.ItemType == ItemType.Tag
                ? String.Format(Localizer.Localize("UI_REWARD_TAG_PRESENT_BOX_FORMAT"), itemVO.Name)
                : itemVO.Name;
            Amount = amount;
        }

        public string Name { get; private set; }

        public int Amount { get; private set; }
    }
}
