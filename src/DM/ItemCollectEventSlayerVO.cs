/*
 * Holds one slayer entry of an item-collect event and builds a preview card for it. A student card
 * or a yokai card is made depending on the character type, and CardBaseVO points at whichever one
 * was made.
 */
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 収集クエストイベント 収集士VO
    /// </summary>
    public class ItemCollectEventSlayerVO
    {
        public ItemCollectEventSlayerVO(QuestEventItemCollectSlayerMaster master)
        {
            CharacterType = master.CharacterType;
            CardMId = master.CardMId;
            OrderIndex = master.OrderIndex;
            Rate = master.Rate;

            // The constant card arguments are used as they stand. For a type that is neither
            // Student nor Yokai, both cards stay null and so does CardBaseVO.
            StudentCardVO = master.CharacterType == CharacterType.Student ? new StudentCardVO(master.CardMId, 0, 0, 1, 1, 1, 0) : null;
            YokaiCardVO = master.CharacterType == CharacterType.Yokai ? new YokaiCardVO(master.CardMId, 0, 0, 1, 0) : null;
            // ?? takes the student card when one was made; the cast gives both operands the common
            // base type.
            CardBaseVO = StudentCardVO ?? (CardBaseVO) YokaiCardVO;
        }
        
        public CharacterType CharacterType { get; private set; }

        public int CardMId { get; private set; }

        public int OrderIndex { get; private set; }

        public int Rate { get; private set; }
        
        public StudentCardVO StudentCardVO { get; private set; }

        public YokaiCardVO YokaiCardVO { get; private set; }

        public CardBaseVO CardBaseVO { get; private set; }
    }
}
