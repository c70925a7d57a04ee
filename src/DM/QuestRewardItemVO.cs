/*
 * A quest reward item built directly from a master row with amount 0, plus flags for a locked
 * reward and an additional reward.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class QuestRewardItemVO : ItemVO
    {
        public bool IsLock { get; private set; }
        public bool IsAdditional { get; private set; }

        public QuestRewardItemVO(ItemMaster master, bool isLock, bool isAdditional)
            : base(master)
        {
            IsLock = isLock;
            IsAdditional = isAdditional;
        }
    }
}
