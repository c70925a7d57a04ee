/*
 * Gives stamps a shared base with ordering and identity. The constructor compacts up to five
 * optional character ids into an array. Sorting uses OrderIndex. Equality and hashing use Id
 * together with StampType. DefaultStampVO builds the Normal stamp type from a StampMaster, looked
 * up by id or passed in.
 */
using System;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    public abstract class StampVO : IComparable
    {
        protected StampVO(int id, int orderIndex, string name, int? characterMId1, int? characterMId2, int? characterMId3, int? characterMId4, int? characterMId5, StampType stampType, bool isFavorite)
        {
            Id = id;
            OrderIndex = orderIndex;
            Name = name;
            // Drops the empty slots while keeping order, so (3, null, 7, null, null) becomes [3,
            // 7].
            CharacterMIds = new int?[] {characterMId1, characterMId2, characterMId3, characterMId4, characterMId5}.Where(c => c.HasValue).Cast<int>().ToArray();
            StampType = stampType;
            IsFavorite = isFavorite;
        }

        public int Id { get; private set; }

        public int OrderIndex { get; private set; }

        public string Name { get; private set; }

        public int[] CharacterMIds { get; private set; }

        public StampType StampType { get; private set; }

        public bool IsFavorite { get; private set; }

        /// <summary>
        /// Orders by OrderIndex only. obj must be a StampVO, or the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            StampVO dealObj = (StampVO)obj;
            
            return OrderIndex.CompareTo(dealObj.OrderIndex);
        }
        
        public override bool Equals(object obj)
        {
            if(obj == null) {
                return false;
            }

            StampVO other = obj as StampVO;
            if (other == null) {
                return false;
            }

            // Stamps of different types can share an Id, so both fields decide equality.
            return (other.Id == this.Id && other.StampType == this.StampType);
        }

        public override int GetHashCode()
        {
            return this.Id ^ StampType.GetHashCode();
        }
    }

    public class DefaultStampVO : StampVO
    {
        public DefaultStampVO(int id, bool isFavorite) : this(StampMaster.Get(id), isFavorite)
        {
        }

        public DefaultStampVO(StampMaster master, bool isFavorite) : base(master.Id, master.OrderIndex, master.Name, master.CharacterMId1, master.CharacterMId2, master.CharacterMId3, master.CharacterMId4, master.CharacterMId5, StampType.Normal, isFavorite)
        {
        }
    }
}
