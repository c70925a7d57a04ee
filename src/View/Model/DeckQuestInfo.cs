/*
 * Splits a quest deck's Students array into a main group (indices 0 to 2) and a sub group (indices
 * 3 and 4), so it expects at least five slots. Each property builds a new array every time it is
 * read, and the slot objects in it are shared with Students.
 */
using Product.DM;

namespace Product.View.Model
{
    public class DeckQuestInfo : DeckInfo
    {
        public DeckQuestInfo(DeckVO vo) : base(vo)
        {
        }

        public DeckCardInfo[] MainStudents
        {
            get
            {
                return new DeckCardInfo[]
                {
                    Students[0],
                    Students[1],
                    Students[2],
                };
            }
        }

        public DeckCardInfo[] SubStudents
        {
            get
            {
                return new DeckCardInfo[]
                {
                    Students[3],
                    Students[4],
                };
            }
        }
    }
}
