/*
 * Lays out the tutorial's user name entry. Initialize grows the text container to the text's
 * preferred height plus 84, then sets this object's height to that container height plus 103 for
 * the input. UserName reads whatever is in the input.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class TutorialUserNameParts : MonoBehaviour
    {
        private const float UserNameInputBaseHeight = 103f;
        private const float FlexibleTextBaseHeight = 84f;

        //----------------------------------------
		// フィールド
		//----------------------------------------
		[SerializeField]
		private BasicInput input = null;

        [SerializeField]
        private RectTransform flexibleTextParent = null;

        [SerializeField]
        private BasicText flexibleText = null;


        //----------------------------------------
		// プロパティ
		//----------------------------------------
		/// <summary>.
		/// ユーザ名.
		/// </summary>
		public string UserName { get { return input.text; } }

        /// <summary>
        /// Reads the container's laid-out rect, so it is meaningful after Initialize has set its
        /// sizeDelta. With unstretched anchors, a text 40 tall gives 124 + 103 = 227.
        /// </summary>
        public float Height { get { return flexibleTextParent.rect.height + UserNameInputBaseHeight; } }


        //----------------------------------------
		// public
		//----------------------------------------
		public void Initialize()
        {
            flexibleTextParent.sizeDelta = new Vector2(flexibleTextParent.sizeDelta.x, flexibleText.preferredHeight + FlexibleTextBaseHeight);

            var rect = transform as RectTransform;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, Height);
        }
    }
}
