/*
 * Prepares the view data shown after an item purchase: a success message, the resource label key
 * and the user's current amount, plus flags and an error message key decoded from the status bit
 * field.
 */
using Product.DM;

namespace Product.View.Model
{
    public class ShopItemProductBuyResultInfo
    {
        public string CompleteMessage { get; private set; }
        public string ResourceName { get; private set; }
        public int Amount { get; private set; }
        public bool IsNotEnough { get; private set; }

        public bool IsOutOfTerm { get; private set; }

        public string ErrorMessage { get; private set; }

        public ShopItemProductBuyResultInfo(ItemProductResultType status, string productName, ResourceType resourceType)
        {
            // 購入後のリソースを取得
            CompleteMessage = string.Format(Localizer.Localize("UI_DES_BUY_ITEM_SUCCESS_FORMAT"), productName);
            ResourceName = resourceType.ToAmountLabelDicKey();
            Amount = UserDM.GetResourceAmount(resourceType);
            IsNotEnough = (status & ItemProductResultType.NotEnough) != 0;

            // ErrorMessage holds a dictionary key, not localized text, and stays empty when
            // neither error bit is set.
            ErrorMessage = string.Empty;
            // 期間外
            IsOutOfTerm = (status & ItemProductResultType.OutOfTerm) != 0;
            // Out of term is checked first and returns early, so when both bits are set the sales
            // period message wins over the possession limit one.
            if (IsOutOfTerm)
            {
                ErrorMessage = "UI_DES_SALES_PERIOD_OVER";
                return;
            }

            // 最大所持数に達しているため
            if ((status & ItemProductResultType.AlreadyMaxItemAmount) != 0)
            {
                ErrorMessage = "UI_DES_NOT_BUY_POSSESSION_LIMIT_OVER";
                return;
            }
        }
    }
}
