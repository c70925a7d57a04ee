/*
 * Identifies one event story entry by event kind, event id and story index. It is sent inside
 * ReadEventStoryRequest.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class UserEventStory : ApiParamBase
    {
        public UserEventStory(EventKind event_kind, int event_id, int story_index)
        {
            n = true;
            this.event_kind = event_kind;
            this.event_id = event_id;
            this.story_index = story_index;
        }

        /// <summary>
        /// The EventKind value is stored without being checked against event_id; the constructor
        /// takes the kind first, then the id, then the index.
        /// </summary>
        [SerializeField] private EventKind event_kind;

        [SerializeField] private int event_id;

        [SerializeField] private int story_index;


        public EventKind EventKind
        {
            get => event_kind;
            set => event_kind = value;
        }

        public int EventId
        {
            get => event_id;
            set => event_id = value;
        }

        public int StoryIndex
        {
            get => story_index;
            set => story_index = value;
        }
    }
}
