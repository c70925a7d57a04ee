/*
 * Formats one currency history row: the signed total of paid and free money decides whether the
 * row is a use or a gain, which then picks the amount text, date label and name. Gains are named
 * by their paid or free category; uses are named by their reason and wrapped in a use-category
 * label.
 */
using Product.DM;
using System;

namespace Product.View.Model
{
    public class MoneyHistoryInfo
    {
        public MoneyHistoryInfo(MoneyHistoryVO vo)
        {
            var amount = vo.PurchasedMoney + vo.FreeMoney;
            // A zero total counts as a gain; for example, purchased -50 and free 0 gives a use
            // shown as 50.
            IsUse = 0 > amount;
            if (IsUse)
            {
                Amount = string.Format(Localizer.Localize("UI_TITLE_USE_MONEY_NUMBER"), Math.Abs(amount));
            }
            else
            {
                if (vo.PurchasedMoney > 0 && vo.FreeMoney > 0)
                {
                    // When both sources are positive the row shows the total plus the free share,
                    // so 100 paid and 20 free gives 120 and 20.
                    Amount = string.Format(Localizer.Localize("UI_TITLE_GET_MONEY_NUMBER_PAID_AND_FREE"), amount, vo.FreeMoney);
                }
                else
                {
                    Amount = string.Format(Localizer.Localize("UI_TITLE_GET_MONEY_NUMBER"), amount);
                }
            }

            var dateKey = Localizer.Localize(IsUse ? "UI_TITLE_USE_MONEY_DATE" : "UI_TITLE_GET_MONEY_DATE");
            Date = string.Format(dateKey, TimeUtil.ConvertToMoneyHistoryDate(vo.CreatedAt));

            if (!IsUse)
            {
                // Gains return here, so Reason is never read for them.
                var itemMoneyTypeName = Localizer.Localize((vo.PurchasedMoney > 0 && vo.FreeMoney > 0) ? "UI_DES_GET_HISTORY_PAID_AND_FREE" : vo.PurchasedMoney > 0 ? "UI_DES_GET_HISTORY_PAID" : "UI_DES_GET_HISTORY_FREE");
                Name = string.Format(Localizer.Localize("UI_TITLE_GET_MONEY_CATEGORY"), itemMoneyTypeName);
                return;
            }

            switch (vo.Reason)
            {
                case MoneyHistoryReason.ShopItem:
                    // ReasonId is the shop product id; its ItemMId gives the item whose name is
                    // shown.
                    Name = DM.Private.ItemMaster.Get(DM.Private.ShopItemProductMaster.Get((int)vo.ReasonId).ItemMId).Name;
                    break;

                case MoneyHistoryReason.Quest:
                    Name = Localizer.Localize("UI_DES_USE_HISTORY_CONTINUE");
                    break;

                case MoneyHistoryReason.Gacha:
                    var gacha = DM.Private.GachaMaster.Get((int)vo.ReasonId);
                    // Gacha names get ReasonSubId as a second format argument.
                    Name = string.Format(Localizer.Localize("UI_DES_USE_HISTORY_GACHA"), gacha.Name, vo.ReasonSubId);
                    break;

                case MoneyHistoryReason.RepairStamina:
                    Name = Localizer.Localize("UI_DES_USE_HISTORY_STAMINA");
                    break;

                case MoneyHistoryReason.CardLimitExpand:
                    // ReasonId 1 picks the student expansion label; any other value picks the
                    // monster one.
                    Name = Localizer.Localize(vo.ReasonId == 1 ? "UI_DES_USE_HISTORY_EXPANSION_STUDENT" : "UI_DES_USE_HISTORY_EXPANSION_MONSTER");
                    break;

                default:
                    // Unknown reasons throw, so every new reason needs a case.
                    throw new Exception("Not implement ReasonType [type::" + vo.Reason + "]");
            }
            Name = string.Format(Localizer.Localize("UI_TITLE_USE_MONEY_CATEGORY"), Name);
        }

        public bool IsUse { get; private set; }

        public string Name { get; private set; }

        public string Amount { get; private set; }

        public string Date { get; private set; }
    }
}
