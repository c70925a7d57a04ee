/*
 * Wraps one gacha result. It keeps the new-acquisition flag and resolves the item master. When the
 * item is a student or yokai card, it also builds the matching card view from the item's
 * TargetValue.
 */
using Product.DM.Private;

namespace Product.DM
{
	public class GachaAcquiredVO
	{
        public ItemVO Item { get; private set; }
        public StudentCardVO Student { get; private set; }
        public YokaiCardVO Yokai { get; private set; }
        public bool IsNew { get; private set; }

		public GachaAcquiredVO(GachaAcquired acquired)
		{
			IsNew = acquired.IsNew;
			Item = new ItemVO(acquired.ItemMId);

			// Only the two card types fill Student or Yokai; for any other item type both stay
			// null.
			switch (Item.ItemType)
			{
			case ItemType.StudentCard:
				Student = new StudentCardVO(Item.TargetValue.Value);
				break;
			case ItemType.YokaiCard:
				Yokai = new YokaiCardVO(YokaiCardMaster.Get(Item.TargetValue.Value));
				break;
			}
		}
	}
}
