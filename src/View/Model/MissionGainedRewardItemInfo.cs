/*
 * Reward entry for gained mission rewards; tag items get their name wrapped in a present-box
 * format, and other items keep ItemInfo's name.
 */
using Product.DM;

namespace Product.View.Model
{
    public class MissionGainedRewardItemInfo : ItemInfo
    {
        public MissionGainedRewardItemInfo(ItemVO vo) : base(vo)
        {
            if (vo.ItemType == ItemType.Tag)
            {
                Name = string.Format(Localizer.Localize("UI_REWARD_TAG_PRESENT_BOX_FORMAT"), vo.Name);
            }
        }
    }
}
