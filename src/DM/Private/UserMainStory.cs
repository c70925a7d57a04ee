/*
 * Identifies one main story entry by a story chapter id and a story index, for use in
 * ReadMainStoryRequest.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class UserMainStory : ApiParamBase
    {
        public UserMainStory(int story_chapter_m_id, int story_index)
        {
            n = true;
            this.story_chapter_m_id = story_chapter_m_id;
            this.story_index = story_index;
        }

        [SerializeField] private int story_chapter_m_id;

        /// <summary>
        /// story_index is an int stored without a range check. The constructor takes the chapter id
        /// first, then the index.
        /// </summary>
        [SerializeField] private int story_index;


        public int StoryChapterMId
        {
            get => story_chapter_m_id;
            set => story_chapter_m_id = value;
        }

        public int StoryIndex
        {
            get => story_index;
            set => story_index = value;
        }
    }
}
