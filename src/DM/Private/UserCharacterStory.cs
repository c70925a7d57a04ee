/*
 * Identifies one character story entry by a character id and a story index. It is sent inside
 * ReadCharacterStoryRequest.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class UserCharacterStory : ApiParamBase
    {
        public UserCharacterStory(int character_m_id, int story_index)
        {
            n = true;
            this.character_m_id = character_m_id;
            this.story_index = story_index;
        }

        [SerializeField] private int character_m_id;

        /// <summary>
        /// Both fields are plain ints with no range check, so a negative index is stored as given.
        /// </summary>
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
