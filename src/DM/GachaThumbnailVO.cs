/*
 * Turns an item into thumbnail data. Card items become a student or yokai card view that carries
 * its rarity and evolution flag. Any other item keeps the ItemVO itself, with rarity 0.
 */
using Product.DM.Private;

namespace Product.DM
{
    public abstract class GachaThumbnailVO
    {
        public ItemVO Item { get; private set; }
        public StudentCardVO Student { get; private set; }
        public YokaiCardVO Yokai { get; private set; }
        public int Rare { get; private set; }
        public bool IsEvolution { get; private set; }
		
        public GachaThumbnailVO(int itemMId)
            : this(new ItemVO(itemMId))
        {
        }

        /// <summary>
        /// Exactly one of Student, Yokai or Item is set, chosen by item type, so callers must check
        /// which one is present. Card items need a non-null TargetValue, because it is read with
        /// .Value.
        /// </summary>
        public GachaThumbnailVO(ItemVO item)
        {
            switch (item.ItemType)
            {
                case ItemType.StudentCard:
                    Student = new StudentCardVO(StudentCardMaster.Get(item.TargetValue.Value));
                    Rare = Student.Rare;
                    IsEvolution = Student.IsEvolution;
                    break;
                case ItemType.YokaiCard:
                    Yokai = new YokaiCardVO(YokaiCardMaster.Get(item.TargetValue.Value));
                    Rare = Yokai.Rare;
                    IsEvolution = Yokai.IsEvolution;
                    break;
                // IsEvolution keeps its default of false for non-card items.
                default:
					Item = item;
					Rare = 0;
                    break;
            }
        }
    }
}
