/*
 * Identifies one letter story entry by a character id and a story index, for use in
 * ReadLetterStoryRequest.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class UserLetterStory : ApiParamBase
    {
        public UserLetterStory(int character_m_id, int story_index)
        {
            n = true;
            this.character_m_id = character_m_id;
            this.story_index = story_index;
        }

        /// <summary>
        /// Has the same two fields as UserCharacterStory but is a separate type, so neither can be
        /// passed to the other's request.
        /// </summary>
        [SerializeField] private int character_m_id;

        [SerializeField] private int story_index;


        public int CharacterMId
        {
            get => character_m_id;
            set => character_m_id = value;
        }

        public int StoryIndex
        {
            get => story_index;
            set => story_index = value;
        }
    }
}
