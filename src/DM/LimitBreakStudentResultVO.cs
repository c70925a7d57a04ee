/*
 * The result of a student card limit break: its status, the resulting owned card and a coin value,
 * all fixed at construction.
 */
namespace Product.DM
{
    public class LimitBreakStudentResultVO
    {
        public LimitBreakResultStatusType Status { get; private set; }

        public MyStudentCardVO ResultStudentCardVO { get; private set; }

        public int Coin { get; private set; }

        public LimitBreakStudentResultVO(LimitBreakResultStatusType status, MyStudentCardVO resultStudentCardVO, int coin)
        {
            Status = status;
            ResultStudentCardVO = resultStudentCardVO;
            Coin = coin;
        }
    }
}
