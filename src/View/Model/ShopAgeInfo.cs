using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ショップの年齢選択ボタン1件
    /// </summary>
    /// <remarks>
    /// One age range of the age question before the money shop. A closed range ends at a
    /// purchase limit's age, and Age is that limit's age, so the choice finds the limit again in
    /// ShopModel.BuyMoneyProduct; the last, open range has no limit. The texts go to DicKey, which
    /// shows them as they are when they are not dictionary keys.
    /// </remarks>
    public class ShopAgeInfo
    {
        /// <summary>
        /// minAge 歳から maxAge 歳まで（maxAge は購入制限の年齢）
        /// </summary>
        public ShopAgeInfo(int minAge, int maxAge)
        {
            Age = maxAge;
            AgeText = string.Format(Localizer.Localize("UI_PARAM_AGE_RANGE_FORMAT"), minAge, maxAge);

            var limit = ShopMoneyDM.GetPurchaseLimit().FirstOrDefault(l => l.Age == maxAge);
            MaxPurchaseByMonth = limit == null
                ? "UI_PARAM_NO_PURCHASE_LIMIT"
                : string.Format(Localizer.Localize("UI_PARAM_MAX_PURCHASE_BY_MONTH_FORMAT"), limit.PurchaseLimit);
        }

        /// <summary>
        /// minAge 歳以上（購入制限なし）
        /// </summary>
        public ShopAgeInfo(int minAge)
        {
            Age = minAge;
            AgeText = string.Format(Localizer.Localize("UI_PARAM_AGE_OVER_FORMAT"), minAge);
            MaxPurchaseByMonth = "UI_PARAM_NO_PURCHASE_LIMIT";
        }

        /// <summary>選択時に記録する年齢</summary>
        public int Age { get; private set; }

        /// <summary>年齢の表示</summary>
        public string AgeText { get; private set; }

        /// <summary>月の購入上限の表示</summary>
        public string MaxPurchaseByMonth { get; private set; }
    }
}
