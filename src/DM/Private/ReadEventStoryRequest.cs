/*
 * Builds the authenticated story/read_event_story call around one UserEventStory. The getter
 * returns null for a stored story whose ThisIsNotNull is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class ReadEventStoryRequest : ApiRequestData
    {
        public ReadEventStoryRequest(UserEventStory story)
        {
            n = true;
            this.story = story;
        }

        public override string Path => "story/read_event_story";

        public override bool IsRequireAuth => true;

        [SerializeField] private UserEventStory story;


        public UserEventStory Story
        {
            get => story.ThisIsNotNull ? story : null;
            set => story = value;
        }
    }
}
