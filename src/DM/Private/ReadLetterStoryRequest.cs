/*
 * Builds the authenticated story/read_letter_story call around one UserLetterStory. The Story
 * getter returns null when the stored object's ThisIsNotNull is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class ReadLetterStoryRequest : ApiRequestData
    {
        public ReadLetterStoryRequest(UserLetterStory story)
        {
            n = true;
            this.story = story;
        }

        public override string Path => "story/read_letter_story";

        public override bool IsRequireAuth => true;

        [SerializeField] private UserLetterStory story;


        public UserLetterStory Story
        {
            get => story.ThisIsNotNull ? story : null;
            set => story = value;
        }
    }
}
