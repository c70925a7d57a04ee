/*
 * Builds the stamina recovery choices. Each RepairStaminaProductVO becomes a ProductInfo whose
 * base holds a dry-run result from UserDM, and the list-level flags summarize those entries. Money
 * products use the user's money as the balance, and item products use the held count of that item.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace Product.View.Model
{
    public class ShopRepairStaminaProductInfo
    {
        public bool IsUseMoney { get; private set; }

        public List<ProductInfo> Products { get; private set; }

        public bool IsAlreadyMaxStamina { get; private set; }

        public ShopRepairStaminaProductInfo(List<RepairStaminaProductVO> vo)
        {
            // All is true for an empty list, so no products reads as money only; a null list
            // throws.
            IsUseMoney = vo.All(v => v.Type == RepairStaminaType.Money);
            Products = vo.Select(i => new ProductInfo(i)).ToList();
            // True as soon as any single product's dry run reports stamina already full.
            IsAlreadyMaxStamina = Products.Any(p => p.IsAlreadyMaxStamina);
        }

        public class ProductInfo : ShopRepairStaminaResultInfo
        {
            public string Name { get; private set; }
            public string UseMessage { get; private set; }
            public int Amount { get; private set; }
            public int ConsumedAmount { get; private set; }
            public int ConsumeAmount { get; private set; }
            public int ItemMId { get; private set; }
            public string ConfirmMessage { get; private set; }

            public ProductInfo(RepairStaminaProductVO vo)
                : base(UserDM.RepairStaminaDryrun(vo))
            {
                Name = Localizer.Localize("UI_PARAM_STAMINA");
                ItemMId = vo.ItemMId;

                string itemName = null;
                if (vo.Type == RepairStaminaType.Money)
                {
                    Amount = UserDM.Money;
                    itemName = Localizer.Localize(ResourceType.Money.ToNameDicKey()) + string.Format(Localizer.Localize(ResourceType.Money.ToAmountFormatDicKey()), vo.ConsumeAmount); ;
                    UseMessage = string.Format(Localizer.Localize("UI_BUTTON_RECOVER_USE_MONEY_FORMAT"), vo.ConsumeAmount);
                }
                else
                {
                    var hold = ItemDM.GetItem(vo.ItemMId);
                    // An item the user does not hold counts as 0.
                    Amount = hold == null ? 0 : hold.Amount;
                    itemName = ItemMaster.Get(vo.ItemMId).Name;
                    UseMessage = string.Format(Localizer.Localize("UI_BUTTON_RECOVER_USE_ITEM_SELECT_FORMAT"), itemName);
                }
                // itemName is the money amount text for money products and the item master name
                // for items, so the confirm text differs by type.
                ConfirmMessage = string.Format(Localizer.Localize("UI_DES_RECOVER_USE_ITEM_CONFIRM_FORMAT"), itemName);

                // 開いた時点で計算しているので、低確率誤差が出た場合にも対応できるように一応計算式
                ConsumeAmount = vo.ConsumeAmount;
                // Clamped at zero: holding 2 items against a cost of 3 shows 0.
                ConsumedAmount = Amount - vo.ConsumeAmount;
                if (ConsumedAmount < 0) ConsumedAmount = 0;
            }
        }
    }
}
