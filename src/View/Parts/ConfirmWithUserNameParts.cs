/*
 * Shows a user name and a localized description, and resizes its RectTransform to the
 * description's preferred height plus 54.
 */
using Product.UI.Component;
using UnityEngine;


namespace Product.View.Parts
{
    /// <summary>
    /// ユーザー名と文章を持ったパーツ
    /// </summary>
    public class ConfirmWithUserNameParts : MonoBehaviour
    {
        [SerializeField]
        private BasicText userNameText = null;
        [SerializeField]
        private BasicText descriptionText = null;


        /// <summary>
        /// 高さ
        /// </summary>
        public float Height { get { return 54f + descriptionText.preferredHeight; } }


        /// <summary>
        /// 初期化する
        /// </summary>
        /// <param name="userName">ユーザー名</param>
        /// <param name="descriptionKey">説明文言キー</param>
        public void Initialize(string userName, string descriptionKey)
        {
            userNameText.text = userName;
            // The description is set before Height is read below, so the measurement includes it;
            // a preferred height of 40 gives a part height of 94.
            descriptionText.DicKey = descriptionKey;

            var rt = transform as RectTransform;
            // The width is kept and only the height is replaced.
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, Height);
        }
    }
}
