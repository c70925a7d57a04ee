/*
 * Builds the authenticated story/read_character_story call around one UserCharacterStory. The
 * Story getter returns null when the stored object's ThisIsNotNull is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class ReadCharacterStoryRequest : ApiRequestData
    {
        public ReadCharacterStoryRequest(UserCharacterStory story)
        {
            n = true;
            this.story = story;
        }

        public override string Path => "story/read_character_story";

        public override bool IsRequireAuth => true;

        [SerializeField] private UserCharacterStory story;


        public UserCharacterStory Story
        {
            get => story.ThisIsNotNull ? story : null;
            set => story = value;
        }
    }
}
