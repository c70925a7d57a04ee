/*
 * Shows the user id and device link code issued in DeviceLinkScreen, read from the DeviceLinkInfo
 * that its Preloader carries; the back button returns to the previous screen.
 */
using UnityEngine;

using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Screen
{
    public class DeviceLinkCodeShowScreen : BaseScreen
    {
        [SerializeField]
        BasicText userIdText;
        [SerializeField]
        BasicText deviceLinkCodeText;
        [SerializeField]
        BasicButton backButton;

        // The editor wired the back button to OnClickBack.
        void Awake() { backButton.ClickHandler.AddListener(OnClickBack); }

        public class Preloader : IPreload
        {
            public DeviceLinkInfo Info { get; private set; }
            public Preloader(DeviceLinkInfo info)
            {
                this.Info = info;
            }
            /// <summary>
            /// Nothing needs loading, so the screen can open at once.
            /// </summary>
            public bool Done { get { return true; } }
            public void Load() { }
        }

        public override void OnPreactive()
        {
            var info = ((Preloader)Preload).Info;
            userIdText.text = info.UserId;
            deviceLinkCodeText.text = info.DeviceLinkCode;
        }

        public void OnClickBack()
        {
            ScreenManager.BackScreen();
        }
    }
}
