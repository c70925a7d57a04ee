/*
 * An item gained from a cleared battle, with its amount, plus whether it was an additional drop
 * and its slayer bonus.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class QuestGainedItemVO : ItemVO
    {
        public bool IsAdditional { get; private set; }
        public int SlayerBonus { get; private set; }

        public QuestGainedItemVO(BattleClearItem item)
            : base(item.ItemMId, item.Amount)
        {
			IsAdditional = item.IsAdditional;
			SlayerBonus = item.SlayerBonus;
        }
    }
}
