/*
 * Result of selling cards, holding the status and the coins it gives.
 */
namespace Product.DM
{
    public class SellCardResultVO
    {
        public SellCardResultVO(SellCardStatusType status, int coin)
        {
            Status = status;
            Coin = coin;
        }

        public SellCardStatusType Status { get; private set; }

        public int Coin { get; private set; }
    }
}
