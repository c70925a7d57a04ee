/*
 * Turns a present item into a list row for either the inbox or the received history.
 */
using Product.DM;

namespace Product.View.Model
{
    public class PresentBoxInfo
    {
        public PresentBoxInfo(PresentItemVO presentItem, bool isHistory)
        {
            IsHistory = isHistory;
            Id = presentItem.Id;
            Name = presentItem.Item.Name;
            Amount = presentItem.Amount;
            Description = presentItem.Description;
            // History rows show the receive time and require ReceivedAt to have a value, otherwise
            // .Value throws; inbox rows show the creation time.
            Date = TimeUtil.ConvertToListViewDate(isHistory ? presentItem.ReceivedAt.Value : presentItem.CreatedAt);
            ThumbnailAssetPath = presentItem.Item.ThumbnailAssetPath;
        }

        public bool IsHistory { get; private set; }

        public long Id { get; private set; }

        public string Name { get; private set; }

        public int Amount { get; private set; }

        public string Description { get; private set; }

        public string Date { get; private set; }

        public string ThumbnailAssetPath { get; private set; }
    }
}
