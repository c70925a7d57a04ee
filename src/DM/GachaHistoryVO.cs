/*
 * A gacha history entry: the base constructor resolves the drawn item into card or item data, and
 * this adds the gacha and its creation time.
 */
using Product.DM.Private;

namespace Product.DM
{
	public class GachaHistoryVO : GachaThumbnailVO
	{
        public GachaVO Gacha { get; private set; }
		public long Date { get; private set; }

		public GachaHistoryVO(GachaHistory data)
			: base(data.ItemMId)
		{
			Gacha = new GachaVO(data.GachaMId);
			Date = data.CreatedAt;
		}
	}
}
