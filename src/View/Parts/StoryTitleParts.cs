/*
 * Writes the chapter name, episode name and episode title of a story's title display. For letter
 * episodes it also moves the chapter name to a fixed height.
 */
using UnityEngine;
using UnityEngine.UI;


using Product.UI.Component;
using Product.UI.Effect;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// タイトル
    /// </summary>
    public class StoryTitleParts : MonoBehaviour
    {
        [SerializeField]
        private BasicText chapterNameText;
        [SerializeField]
        private BasicText episodeNameText;
        [SerializeField]
        private BasicText episodeTitleText;

        /// <summary>
        /// Startの前に呼ぶ初期化処理
        /// </summary>
        public void Initialize(string chapterName, string episodeName, string episodeTitle, bool isLetter)
        {
            chapterNameText.text = chapterName;
            episodeNameText.text = episodeName;
            episodeTitleText.text = episodeTitle;

            if (isLetter)
            {
                var chapter = chapterNameText.rectTransform;
                // Letter episodes move the chapter name to y = -42 and keep its x; other episodes
                // leave its position unchanged.
                chapter.anchoredPosition = new Vector2(chapter.anchoredPosition.x, -42);
            }
        }
    }
}
