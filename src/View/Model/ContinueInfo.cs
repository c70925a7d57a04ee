/*
 * Holds what the continue prompt shows: the localized extra-drop text, the player's money as text,
 * and whether that money covers the continue cost.
 */
using Product.DM;

namespace Product.View.Model
{
    public class ContinueInfo
    {
        public string GainedItemCount { get; private set; }
        public string MoneyCount { get; private set; }
        /// <summary>
        /// The money must be at least the cost: money 100 and cost 100 gives true, money 99 gives
        /// false.
        /// </summary>
        public bool IsContinuable { get { return (continueCost <= money); } }

        int money;
        int continueCost;

        public ContinueInfo(BattleVO vo, int money, int continueCost)
        {
            // The localized format string is expected to take the extra drop amount as its {0}
            // argument.
            GainedItemCount = string.Format(Localizer.Localize("UI_DES_EXTRA_DROP_FORMAT"), vo.GainedAdditionalDropItemAmount);
            MoneyCount = money.ToString();

            this.money = money;
            this.continueCost = continueCost;
        }
    }
}
