/*
 * Result of a stamina refill, holding the status and the stamina before and after it.
 */
namespace Product.DM
{
    public class RepairStaminaResultVO
    {
        public RepairStaminaResultVO(RepairStaminaResultStatus status, int beforeStamina, int afterStamina)
        {
            Status = status;
            BeforeStamina = beforeStamina;
            AfterStamina = afterStamina;
        }

        public RepairStaminaResultStatus Status { get; private set; }

        public int BeforeStamina { get; private set; }

        public int AfterStamina { get; private set; }
    }
}
