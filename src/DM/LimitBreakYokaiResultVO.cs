/*
 * The result of a yokai card limit break: its status, the resulting owned card and a coin value,
 * all set once.
 */
namespace Product.DM
{
    public class LimitBreakYokaiResultVO
    {
        public LimitBreakResultStatusType Status { get; private set; }

        public MyYokaiCardVO ResultYokaiCardVO { get; private set; }

        public int Coin { get; private set; }

        public LimitBreakYokaiResultVO(LimitBreakResultStatusType status, MyYokaiCardVO resultYokaiCardVO, int coin)
        {
            Status = status;
            ResultYokaiCardVO = resultYokaiCardVO;
            Coin = coin;
        }
    }
}
