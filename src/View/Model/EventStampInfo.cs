/*
 * Extends stamp view data with event fields (event id, kind, requirement text and gained flag)
 * copied from an EventStampVO. The two specific VO constructors upcast into that one. Create
 * returns null rather than throwing when no event VO is available.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// イベント用スタンプ情報
    /// </summary>
    public class EventStampInfo : StampInfo
    {
        public int EventId { get; private set; }
        public EventKind EventKind { get; private set; }
        public string RequireDescription { get; private set; }

        public bool IsGained { get; private set; }

        public EventStampInfo(StampItemCollectionEventVO vo) : this((EventStampVO)vo)
        {
        }

        public EventStampInfo(StampGvgPointVO vo) : this((EventStampVO)vo)
        {
        }

        public EventStampInfo(EventStampVO vo)
            : base(vo.Id, vo.Name, vo.CharacterMIds, vo.StampType, vo.IsFavorite)
        {
            EventId = vo.EventId;
            EventKind = vo.EventKind;
            RequireDescription = vo.RequireDescription;
            IsGained = vo.IsGained;
        }

        public static EventStampInfo Create(int id)
        {
            // A lookup result that is missing, or is not an EventStampVO, becomes null through as,
            // and the overload below then returns null.
            return Create(StampDM.Get(StampType.Event, id) as EventStampVO);
        }

        public static EventStampInfo Create(EventStampVO vo)
        {
            if (vo == null) return null;
            return new EventStampInfo(vo);
        }
    }
}
