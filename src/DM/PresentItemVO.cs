/*
 * Turns a present-box entry into display data, including a readable reason text. Compensation
 * entries use the server's own description. Every other reason fills a message template from
 * ItemHistoryReasonMessageMaster.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class PresentItemVO
    {
        public PresentItemVO(PresentItem presentItem)
        {
            Id = presentItem.Id;
            // The ItemVO is built with amount 0, and the present's quantity is kept separately in
            // Amount.
            Item = new ItemVO(presentItem.ItemMId, 0);
            Amount = presentItem.Amount;
            // Reason must be set before BuildDescription runs, because that method reads the
            // Reason property and not a parameter.
            Reason = (ItemHistoryReason) presentItem.Reason;
            Description = Reason == ItemHistoryReason.Compensation ? presentItem.Description :
                BuildDescription(presentItem.ReasonId, presentItem.ReasonSubId);
            CreatedAt = presentItem.CreatedAt;
            ReceivedAt = presentItem.ReceivedAt;
        }

        public long Id { get; private set; }

        public ItemVO Item { get; private set; }

        public int Amount { get; private set; }

        public ItemHistoryReason Reason { get; private set; }

        public string Description { get; private set; }

        public long CreatedAt { get; private set; }

        public long? ReceivedAt { get; private set; }

        /// <summary>
        /// Returns an empty string when there is no template, or when the referenced tutorial or
        /// gacha master is missing. Tutorial and gacha reasons insert that master's text into
        /// placeholder {0}, guild login bonuses insert reasonSubId, and other reasons use the
        /// template as it is.
        /// </summary>
        private string BuildDescription(long reasonId, long reasonSubId)
        {
            var reasonMessage = ItemHistoryReasonMessageMaster.Get(Reason);
            if (reasonMessage == null)
            {
                return string.Empty;
            }

            switch (Reason)
            {
                case ItemHistoryReason.TutorialClear:
                    TutorialClearRewardMaster tutorialMaster = TutorialClearRewardMaster.Get((int) reasonId);
                    if (tutorialMaster == null)
                    {
                        return string.Empty;
                    }

                    return string.Format(reasonMessage.Message, tutorialMaster.ReasonMessage);
                case ItemHistoryReason.Gacha:
                    GachaMaster gachaMaster = GachaMaster.Get((int) reasonId);
                    if (gachaMaster == null)
                    {
                        return string.Empty;
                    }

                    return string.Format(reasonMessage.Message, gachaMaster.Name);
                case ItemHistoryReason.GuildLoginBonus:
                    return string.Format(reasonMessage.Message, reasonSubId);
                default:
                    return reasonMessage.Message;
            }
        }
    }
}
