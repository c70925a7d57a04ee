/*
 * Reward entry for mission details; tag items get their name wrapped in the mission-detail format,
 * and other items keep ItemInfo's name.
 */
using Product.DM;

namespace Product.View.Model
{
    public class MissionRewardItemInfo : ItemInfo
    {
        public MissionRewardItemInfo(ItemVO vo) : base(vo)
        {
            if (vo.ItemType == ItemType.Tag)
            {
                Name = string.Format(Localizer.Localize("UI_REWARD_TAG_MISSION_DETAIL_FORMAT"), vo.Name);
            }
        }
    }
}
