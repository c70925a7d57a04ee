/*
 * Turns a stamina recovery result into view flags and the stamina before and after. Status is a
 * bit field, so NotEnough and AlreadyMaxStamina are tested separately and can both be set.
 */
using Product.DM;

namespace Product.View.Model
{
    public class ShopRepairStaminaResultInfo
    {
        public bool NotEnough { get; private set; } // ドロップ品不足
        public bool IsAlreadyMaxStamina { get; private set; } //すでにスタミナが全快

        public int BeforeStamina { get; private set; } // 購入前のスタミナ
        public int AfterStamina { get; private set; } // 購入後のスタミナ

        public ShopRepairStaminaResultInfo(RepairStaminaResultVO vo)
        {
            NotEnough = (vo.Status & RepairStaminaResultStatus.NotEnough) != 0;
            IsAlreadyMaxStamina = (vo.Status & RepairStaminaResultStatus.AlreadyMaxStamina) != 0;
            BeforeStamina = vo.BeforeStamina;
            AfterStamina = vo.AfterStamina;
        }
    }
}
