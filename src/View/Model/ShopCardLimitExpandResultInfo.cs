/*
 * Turns a card-limit expansion result into view flags and the limits before and after the
 * purchase. Status is a bit field, so NotEnough and AlreadyMaxCardLimit are tested separately and
 * can both be true.
 */
using Product.DM;

namespace Product.View.Model
{
    public class ShopCardLimitExpandResultInfo
    {
        public bool NotEnough { get; private set; } // アイテム不足
        public bool IsAlreadyMaxCardLimit { get; private set; } //すでに最大枠拡張

        public int BeforeCardLimit { get; private set; } // 購入前のカード所持上限
        public int AfterCardLimit { get; private set; } // 購入後のカード所持上限

        public ShopCardLimitExpandResultInfo(CardLimitExpandResultVO vo)
        {
            NotEnough = (vo.Status & CardLimitExpandResultStatus.NotEnough) != 0;
            IsAlreadyMaxCardLimit = (vo.Status & CardLimitExpandResultStatus.AlreadyMaxCardLimit) != 0;
            BeforeCardLimit = vo.BeforeCardLimit;
            AfterCardLimit = vo.AfterCardLimit;
        }
    }
}
