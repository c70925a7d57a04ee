/*
 * Describes one way to refill stamina: its type, its cost and an optional item id, which defaults
 * to 0 when no item is involved.
 */
namespace Product.DM
{
    public class RepairStaminaProductVO
    {
        public RepairStaminaProductVO(RepairStaminaType type, int consumeAmount, int itemMId = 0)
        {
            Type = type;
            ConsumeAmount = consumeAmount;
            ItemMId = itemMId;
        }

        public RepairStaminaType Type { get; private set; }

        public int ConsumeAmount { get; private set; }

        public int ItemMId { get; private set; }
    }
}
