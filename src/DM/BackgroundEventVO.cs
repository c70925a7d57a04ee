/*
 * Base class for backgrounds tied to an event. The constructor passes the master's ID, name and
 * asset paths to BackgroundVO with type Event, and keeps the event ID and kind. Create picks the
 * concrete subclass from EventKind.
 */
using Product.DM.Private;
using System;

namespace Product.DM
{
    public abstract class BackgroundEventVO : BackgroundVO
    {
        public int EventId { get; private set; }
        public EventKind EventKind { get; private set; }

        public abstract bool IsGained { get; }

        protected BackgroundEventVO(BackgroundEventMaster master) :
            base(
                master.Id,
                master.Name,
                master.AssetPath,
                master.ThumbnailAssetPath,
                BackgroundType.Event)
        {
            EventId = master.EventId;
            EventKind = master.EventKind;
        }

        /// <summary>
        /// A null master gives null, and ItemCollect gives a BackgroundItemCollectionEventVO. Any
        /// other kind throws NotImplementedException, so each new kind needs its own case here.
        /// </summary>
        public static BackgroundEventVO Create(BackgroundEventMaster master)
        {
            if (master == null)
            {
                return null;
            }

            switch (master.EventKind)
            {
                case EventKind.ItemCollect:
                    return new BackgroundItemCollectionEventVO(master);
                default:
                    throw new NotImplementedException("not implements kind type. " + master.EventKind);
            }
        }
    }
}
