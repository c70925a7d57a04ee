/*
 * Builds event stamp view objects from a StampEventMaster record. EventStampVO.Create looks at the
 * record's EventKind and returns one of two subclasses. The shared base constructor fills each one
 * from the record's id, order, name and five character ids, tagged StampType.Event. Each subclass
 * works out once, in its constructor, whether the stamp is gained and keeps that answer, so
 * IsGained does not follow later changes.
 */
using System;

using Product.DM.Private;


namespace Product.DM
{
    public class StampItemCollectionEventVO : EventStampVO
    {
        /// <summary>
        /// Set once at construction from the reward object built from the same master record.
        /// </summary>
        private bool isGained;

        public StampItemCollectionEventVO(int id, bool isFavorite) : this(StampEventMaster.Get(id), isFavorite)
        {
        }

        public StampItemCollectionEventVO(StampEventMaster master, bool isFavorite) : base(master, isFavorite)
        {
            var reward = new ItemCollectEventRewardVO(master);
            isGained = reward.IsGained;
        }

        public override bool IsGained
        {
            get { return isGained; }
        }
    }

    public class StampGvgPointVO : EventStampVO
    {
        private bool isGained;

        public StampGvgPointVO(int id, bool isFavorite) : this(StampEventMaster.Get(id), isFavorite)
        {
        }

        public StampGvgPointVO(StampEventMaster master, bool isFavorite) : base(master, isFavorite)
        {
            // The item id comes from RequireVariable1 and the threshold from RequireVariable2;
            // int.Parse throws FormatException if either is not an integer string.
            var requireItem = ItemDM.GetItem(int.Parse(master.RequireVariable1));
            var requireAmount = int.Parse(master.RequireVariable2);
            // The comparison is inclusive: with a requirement of 10, holding exactly 10 counts as
            // gained and 9 does not.
            isGained = requireAmount <= requireItem.Amount;
        }

        public override bool IsGained
        {
            get { return isGained; }
        }
    }

    public abstract class EventStampVO : StampVO
    {
        public int EventId { get; private set; }
        public EventKind EventKind { get; private set; }
        public string RequireDescription { get; private set; }

        public abstract bool IsGained { get; }

        protected EventStampVO(StampEventMaster master, bool isFavorite) : base(master.Id, master.OrderIndex, master.Name, master.CharacterMId1, master.CharacterMId2, master.CharacterMId3, master.CharacterMId4, master.CharacterMId5, StampType.Event, isFavorite)
        {
            EventId = master.EventId;
            EventKind = master.EventKind;
            RequireDescription = master.RequireDescription;
        }

        public static EventStampVO Create(int id, bool isFavorite)
        {
            return Create(StampEventMaster.Get(id), isFavorite);
        }

        public static EventStampVO Create(StampEventMaster master, bool isFavorite)
        {
            // A null master yields null instead of a stamp, so callers must check the result.
            if (master == null)
            {
                return null;
            }

            switch (master.EventKind)
            {
                case EventKind.ItemCollect:
                    return new StampItemCollectionEventVO(master, isFavorite);
                case EventKind.GvgPoint:
                    return new StampGvgPointVO(master, isFavorite);
                // Any kind without a subclass throws here, so each new kind needs its own case.
                default:
                    throw new NotImplementedException("not implements kind type. " + master.EventKind);
            }
        }
    }
}
