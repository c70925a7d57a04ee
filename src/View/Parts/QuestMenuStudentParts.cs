/*
 * Shows the party slots in the quest menu and offers a give-up action. Initialize fills each
 * serialized slot from the matching entry of QuestMenuInfo.Students, stores the give-up callback,
 * and disables the button during the tutorial. Pressing the button opens a confirm popup whose OK
 * button runs that callback.
 */
using System;

using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// クエストメニュー：編成パーツ
    /// </summary>
    public class QuestMenuStudentParts : MonoBehaviour
    {
        /// <summary>
        /// One party slot: its thumbnail and the icon shown when that member is dead.
        /// </summary>
        [Serializable]
        public struct ThumbComponent
        {
            public CardThumbnailParts Thumbnail;
            public GameObject         DeadIcon;
        }

        [SerializeField] private ThumbComponent[] students;
        [SerializeField] private BasicButton giveupButton;
        void Awake() { giveupButton.ClickHandler.AddListener(OnClickGiveup); } // the editor wired the button to OnClickGiveup
        
        /// <summary>
        /// Null until Initialize; passed to the popup's OK button.
        /// </summary>
        private Action giveupAction;

        /// <summary>
        /// 破棄
        /// </summary>
        public void OnClickGiveup()
        {
            // Cancel closes with no action, while OK runs giveupAction.
            PopupBaseParts.CreateSimple(ScreenRoot.Popup,
                "UI_TITLE_GIVEUP",
                "UI_DES_GIVEUP",
                PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel,
                null,
                PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok,
                giveupAction,
                true,
                true);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="giveupAction"></param>
        public void Initialize(QuestMenuInfo info, Action giveupAction)
        {
            this.giveupAction = giveupAction;
            
            //学生情報を反映
            var infos = info.Students;
            // Iterates the serialized slots and reads info.Students by the same index, so slot i
            // shows student i.
            for (var i = 0; i < students.Length; ++i)
            {
                var student = infos[i];

                if (student != null)
                {
                    students[i].Thumbnail.Setup(student.ThumbnailAssetPath, student.Level, student.Rarity, student.IsEvolution, true);
                    students[i].DeadIcon.SetActive(infos[i].IsDead);
                }
                else
                {
                    //情報が欠けてるならアセットをクリアして消す
                    students[i].Thumbnail.Setup(string.Empty, 0, 0, false, true);
                    // An empty slot also hides the dead icon, so a previous member's state does
                    // not remain visible.
                    students[i].DeadIcon.SetActive(false);
                }
            }

            //破棄ボタンの制御
            giveupButton.IsEnabled = !info.IsInTutorial;
            // In the tutorial the button is both disabled and grayed; outside it both are reset,
            // so repeated Initialize calls stay consistent.
            giveupButton.IsGray = info.IsInTutorial;
        }
    }
}
