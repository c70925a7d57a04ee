/*
 * Holds the outcome of strengthening a student or yokai card, and of strengthening its skill, as
 * read-only objects filled once by their constructors. Every result carries a status, the card as
 * it stands after the operation and a coin amount; only the non-skill results also carry a success
 * type. Nothing here computes values, so all four are plain carriers for whatever the caller
 * passes in.
 */
namespace Product.DM
{
    /// <summary>
    /// Student card result; Status, SuccessType and Coin are stored exactly as passed, with no
    /// check between them.
    /// </summary>
    public class StrengthenStudentResultVO
    {
        public StrengthenResultStatusType Status { get; private set; }
        public StrengthenResultSuccessType SuccessType { get; private set; }
        public MyStudentCardVO ResultStudentCardVO { get; private set; }
        public int Coin { get; private set; }

        public StrengthenStudentResultVO(StrengthenResultStatusType status,
            StrengthenResultSuccessType successType,
            MyStudentCardVO resultStudentCardVO, int coin)
        {
            this.Status = status;
            this.SuccessType = successType;
            this.ResultStudentCardVO = resultStudentCardVO;
            this.Coin = coin;
        }
    }

    /// <summary>
    /// Skill variant for student cards, with its own status type and no success type.
    /// </summary>
    public class StrengthenStudentSkillResultVO
    {
        public StrengthenSkillResultStatusType Status { get; private set; }
        public MyStudentCardVO ResultStudentCardVO { get; private set; }
        public int Coin { get; private set; }

        public StrengthenStudentSkillResultVO(StrengthenSkillResultStatusType status,
            MyStudentCardVO resultStudentCardVO, int coin)
        {
            this.Status = status;
            this.ResultStudentCardVO = resultStudentCardVO;
            this.Coin = coin;
        }
    }

    /// <summary>
    /// Yokai counterpart of the student card result, with the same fields around a yokai card.
    /// </summary>
    public class StrengthenYokaiResultVO
    {
        public StrengthenResultStatusType Status { get; private set; }
        public StrengthenResultSuccessType SuccessType { get; private set; }
        public MyYokaiCardVO ResultYokaiCardVO { get; private set; }
        public int Coin { get; private set; }

        public StrengthenYokaiResultVO(StrengthenResultStatusType status,
            StrengthenResultSuccessType successType,
            MyYokaiCardVO resultYokaiCardVO, int coin)
        {
            this.Status = status;
            this.SuccessType = successType;
            this.ResultYokaiCardVO = resultYokaiCardVO;
            this.Coin = coin;
        }
    }

    /// <summary>
    /// Yokai counterpart of the student skill result, again without a success type.
    /// </summary>
    public class StrengthenYokaiSkillResultVO
    {
        public StrengthenSkillResultStatusType Status { get; private set; }
        public MyYokaiCardVO ResultYokaiCardVO { get; private set; }
        public int Coin { get; private set; }

        public StrengthenYokaiSkillResultVO(StrengthenSkillResultStatusType status,
            MyYokaiCardVO resultYokaiCardVO, int coin)
        {
            this.Status = status;
            this.ResultYokaiCardVO = resultYokaiCardVO;
            this.Coin = coin;
        }
    }
}
