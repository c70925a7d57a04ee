/*
 * Holds an age bracket and its purchase limit, copied from the shop master.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class PurchaseLimitVO
    {
        public PurchaseLimitVO(ShopPurchaseLimitMaster limit)
        {
            Age = limit.Age;
            PurchaseLimit = limit.PurchaseLimit;
        }

        public int Age { get; private set; }

        public int PurchaseLimit { get; private set; }
    }
}
