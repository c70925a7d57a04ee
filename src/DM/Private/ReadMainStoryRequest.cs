/*
 * Builds the authenticated story/read_main_story call around one UserMainStory. The getter returns
 * null for a stored story whose ThisIsNotNull is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class ReadMainStoryRequest : ApiRequestData
    {
        public ReadMainStoryRequest(UserMainStory story)
        {
            n = true;
            this.story = story;
        }

        public override string Path => "story/read_main_story";

        public override bool IsRequireAuth => true;

        [SerializeField] private UserMainStory story;


        public UserMainStory Story
        {
            get => story.ThisIsNotNull ? story : null;
            set => story = value;
        }
    }
}
