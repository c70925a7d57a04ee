/*
 * Builds the confirmation data for buying a card-limit expansion. The base class receives a
 * dry-run result from UserDM, then the localized name, button and confirm texts and the user's
 * money before and after paying are filled in.
 */
using Product.DM;

namespace Product.View.Model
{
    public class ShopCardLimitExpandProductInfo : ShopCardLimitExpandResultInfo
    {
        public string Name { get; private set; }
        public string UseMessage { get; private set; }
        public int Amount { get; private set; }
        public int ConsumedAmount { get; private set; }
        public string ConfirmMessage { get; private set; }

        /// <param name="isStudent">使徒カードを拡張するならtrue、妖怪カードを拡張するならfalse</param>
        public ShopCardLimitExpandProductInfo(CardLimitExpandProductVO vo, bool isStudent)
            : base(UserDM.CardLimitExpandDryrun(isStudent, vo))
        {
            Name = Localizer.Localize("UI_PARAM_EXPANSION");
            UseMessage = string.Format(Localizer.Localize("UI_BUTTON_EXPANSION"), vo.ConsumeAmount);
            Amount = UserDM.Money;
            ConsumedAmount = Amount - vo.ConsumeAmount;
            // Clamped so an unaffordable purchase shows 0 left: with Money 30 and a cost of 50 it
            // shows 0 instead of -20.
            if (ConsumedAmount < 0) ConsumedAmount = 0;
            ConfirmMessage = string.Format(Localizer.Localize("UI_DES_EXPANSION_CONFIRM_FORMAT"), Localizer.Localize(isStudent ? "UI_TITLE_STUDENT_CARD" : "UI_TITLE_MONSTER_CARD"), AppParameter.AddCardLimit);
        }
    }
}
