/*
 * Builds the shop list for money packs. Each MoneyProductVO becomes a ProductInfo with formatted
 * amounts, price, remaining count and sale data, sold-out entries are dropped, and an error key is
 * chosen from the two store flags.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    public class ShopMoneyProductInfo
    {
        public List<ProductInfo> Products { get; private set; }

        public string ErrorMessage { get; private set; }

        public ShopMoneyProductInfo(List<MoneyProductVO> voList, bool isIapSettingError, bool isStoreConnectionError)
        {
            // A null list gives an empty product list instead of throwing.
            Products = voList == null
                ? new List<ProductInfo>()
                : voList.Select(p => new ProductInfo(p)).Where(p => !p.IsBuyLimit).ToList();
            ErrorMessage = string.Empty;
            // The IAP setting error takes precedence over the store connection error; the value is
            // a dictionary key and stays empty when neither flag is set.
            if (isIapSettingError) ErrorMessage = "UI_DES_APP_SETTINGS_OFF";
            else if (isStoreConnectionError) ErrorMessage = "UI_DES_STORE_CONNECTION_ERROR";
        }

        public class ProductInfo
        {
            public int Id { get; private set; }
            public string TotalAmount { get; private set; }
            public string FreeAmount { get; private set; }
            public string Price { get; private set; }
            public string RemainBuyCount { get; private set; }
            public bool IsSale { get; private set; }
            public string SaleLabel { get; private set; }
            public string RemainTime { get; private set; }
            public bool IsBuyLimit { get; private set; }

            public ProductInfo(MoneyProductVO vo)
            {
                Id = vo.Id;
                TotalAmount = string.Format(Localizer.Localize("UI_PARAM_RESOURCE_TOTAL_AMOUNT_MONEY_FORMAT"), vo.MoneyAmount);
                FreeAmount = vo.FreeMoneyAmount > 0 ? string.Format(Localizer.Localize("UI_PARAM_BUY_MONEY_BONUS_FORMAT"), vo.FreeMoneyAmount) : string.Empty;
                Price = vo.Price;
                RemainBuyCount = vo.IsLimitedProduct ? string.Format(Localizer.Localize("UI_PARAM_REMAIN_BUY_COUNT_FORMAT"), vo.RemainBuyCount) : string.Empty;
                // A RemainBuyCount of 0 or less hides the product even when IsLimitedProduct is
                // false, so unlimited products need a positive count to be listed.
                IsBuyLimit = vo.RemainBuyCount <= 0;

                // セール情報
                IsSale = vo.Sale != null;
                // Without a sale, SaleLabel and RemainTime stay null, not empty.
                if (IsSale)
                {
                    SaleLabel = vo.Sale.ShopListBadgeText;
                    switch (vo.Sale.SaleType)
                    {
                        // ビギナーセールのみ残り時間がある
                        case ShopSaleType.BeginnerSale:
                            // The remaining time is the end date minus the Clock time at
                            // construction, so it does not update by itself.
                            RemainTime = TimeUtil.ConvertToSaleRemainTime(vo.EndDateAt - Clock.Now());
                            break;

                        default:
                            RemainTime = string.Empty;
                            break;
                    }
                }
            }
        }
    }
}
