/*
 * Shows a user name, a description and an attention note, then resizes its own RectTransform to
 * fit. Initialize fills the texts and copies the description and attention note into a measuring
 * text, and that text's preferred height sets Height.
 */
using Product.UI.Component;
using UnityEngine;


namespace Product.View.Parts
{
    /// <summary>
    /// ユーザー名と文章、注意文を持ったパーツ
    /// </summary>
    public class ConfirmUserParts : MonoBehaviour
    {
        [SerializeField]
        private BasicText userNameText = null;
        [SerializeField]
        private BasicText descriptionText = null;
        [SerializeField]
        private BasicText attentionText = null;
        /// <summary>
        /// Holds the description and attention texts joined by a newline, so its preferredHeight
        /// measures both together; Height adds 114 to that value.
        /// </summary>
        [SerializeField]
        private BasicText sizeFilterText = null;


        /// <summary>
        /// 高さ
        /// </summary>
        public float Height { get { return 114f + sizeFilterText.preferredHeight; } }




        /// <summary>
        /// 初期化する
        /// </summary>
        /// <param name="userName">ユーザー名</param>
        /// <param name="descriptionKey">説明文言キー</param>
        /// <param name="attentionKey">注意文言キー</param>
        public void Initialize(string userName, string descriptionKey, string attentionKey)
        {
            userNameText.text = userName;
            descriptionText.DicKey = descriptionKey;
            attentionText.DicKey = attentionKey;
            // Built after both DicKeys are set, so it copies their current text.
            sizeFilterText.text = descriptionText.text + "\n" + attentionText.text;

            var rt = transform as RectTransform;
            // Only the height changes and the width is kept; a measured height of 60 makes the
            // part 174 tall.
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, Height);
        }
    }
}
