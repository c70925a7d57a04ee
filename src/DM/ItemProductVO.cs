/*
 * Exposes a shop item product's master data and works out the purchase limit and sale period on
 * demand. The limit and term values are recomputed from the current user data and clock on every
 * read.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    public class ItemProductVO
    {
		/// <summary>
		/// Every property reads through this field, so nothing is cached beyond the master row
		/// itself.
		/// </summary>
		private readonly ShopItemProductMaster master;

        public int Id
        {
            get
            {
                return master.Id;
            }
        }

        public string Name
        {
            get
            {
                return master.Name;
            }
        }

        public string Description
        {
            get
            {
                return master.Description;
            }
        }

        public string CustomThumbnailAssetPath
        {
            get
            {
                return master.CustomThumbnailAssetPath;
            }
        }

        public ResourceType ResourceType
        {
            get
            {
                return master.ResourceType;
            }
        }

        public int ConsumeAmount
        {
            get
            {
                return master.ConsumeAmount;
            }
        }

        public int ItemMId
        {
            get
            {
                return master.ItemMId;
            }
        }

        public int SellAmount
        {
            get
            {
                return master.SellAmount;
            }
        }

        /// <summary>
        /// A product counts as limited only when its master row has a BuyLimit.
        /// </summary>
        public bool IsLimitedProduct
        {
            get
            {
                return master.BuyLimit != null;
            }
        }

        /// <summary>
        /// Unlimited products report int.MaxValue. Otherwise the result is the limit minus the
        /// amount the user has bought, or the full limit when there is no summary for this id. For
        /// example, a limit of 5 with 3 bought leaves 2.
        /// </summary>
        public int RemainBuyCount
        {
            get
            {
                if (!IsLimitedProduct)
                {
                    return int.MaxValue;
                }

                Dictionary<int, UserShopItemSummary> userShopItemSummaries = DataStore.Instance.UserData.ShopItemSummaries;
                // A null summary dictionary is treated the same as having no purchases.
                return userShopItemSummaries == null || !userShopItemSummaries.ContainsKey(Id) ? master.BuyLimit.Value : master.BuyLimit.Value - userShopItemSummaries[Id].BoughtAmount;
            }
        }

        /// <summary>
        /// Blocks only limited products with zero or fewer purchases left; unlimited products are
        /// never blocked.
        /// </summary>
        public bool IsBuyLimit
        {
            get
            {
                if (!IsLimitedProduct)
                {
                    return false;
                }

                return RemainBuyCount <= 0;
            }
        }

        /// <summary>
        /// A half-open window: on sale from StartDateAt inclusive up to EndDateAt exclusive.
        /// </summary>
        public bool IsWithinTerm
        {
            get
            {
                long now = Clock.Now();
                return master.StartDateAt <= now && now < master.EndDateAt;
            }
        }

        public ItemProductVO(ShopItemProductMaster master)
        {
            this.master = master;
        }
    }
}
