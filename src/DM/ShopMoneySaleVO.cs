/*
 * Copies a shop sale master's badge texts, type and raw parameter. SaleParam is a string that
 * callers read according to the type. MoneyProductVO parses it as a day count for beginner sales.
 */
using Product.DM.Private;

namespace Product.DM
{
	public class ShopMoneySaleVO
	{
	    public ShopMoneySaleVO(int saleMId)
	    {
	        var saleMaster = ShopMoneySaleMaster.Get(saleMId);
	        HomeBadgeText = saleMaster.HomeBadge;
            ShopListBadgeText = saleMaster.ShopListBadge;
	        SaleType = saleMaster.SaleType;
            SaleParam = saleMaster.SaleParam;
	    }

	    public string HomeBadgeText { get; private set; }
		public string ShopListBadgeText { get; private set; }
        public ShopSaleType SaleType { get; private set; }
        public string SaleParam { get; private set; }
	}
}
