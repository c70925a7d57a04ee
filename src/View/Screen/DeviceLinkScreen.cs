/*
 * Runs one of two device link flows, chosen by the Preloader's mode flag: issuing a link code, or
 * entering a user id and code to link this device. OnPreactive shows only the matching content
 * part, sets the title key, and hands that part a callback. Issuing pushes
 * DeviceLinkCodeShowScreen with the returned info, while linking reports success or an error key
 * in an alert.
 */
using UnityEngine;

using Product.View.Model;
using Product.View.Parts;
using Product.UI.Component;

namespace Product.View.Screen
{
    public class DeviceLinkScreen : BaseScreen
    {
        public class Preloader : IPreload
        {
            public bool IsCodeCreateMode { get; private set; }
            public Preloader(bool isCodeCreateMode)
            {
                this.IsCodeCreateMode = isCodeCreateMode;
            }

            int count = 0;
            int total = 0;
            public bool Done { get { return count == total; } }

            /// <summary>
            /// Only the background is loaded, so total is 1.
            /// </summary>
            public void Load()
            {
                count = 0;
                total = 1;

                // bg
                ResourceManager.LoadAsync<Texture2D>("bg001|album_bg", ScreenManager.CurrentScreen.CacheKey, _ => { count++; });
            }
        }

        [SerializeField]
        BasicText titleText;
        [SerializeField]
        DeviceLinkCreateCodeParts createCodeContent;
        [SerializeField]
        DeviceLinkParts deviceLinkContent;

        DeviceLinkModel model;

        public override void OnPreactive()
        {
            ScreenManager.AddBackground("bg001|album_bg", CacheKey);
            model = new DeviceLinkModel();

            bool isCodeCreateMode = ((Preloader)Preload).IsCodeCreateMode;
            createCodeContent.gameObject.SetActive(isCodeCreateMode);
            deviceLinkContent.gameObject.SetActive(!isCodeCreateMode);

            this.titleText.ClearText();
            this.titleText.DicKey = isCodeCreateMode ? "UI_TITLE_CODE_ISSUE" : "UI_TITLE_DATA_TRANSFER";

            if (isCodeCreateMode)
            {
                InitializeCreateCode();
            }
            else
            {
                InitializeLinkDevice();
            }
        }

        void InitializeCreateCode()
        {
            createCodeContent.Initialize(model.DeviceLinkCreateInfoText, CreateDeviceLinkCode);
        }

        void InitializeLinkDevice()
        {
            deviceLinkContent.Initialize(LinkDevice);
        }

        void CreateDeviceLinkCode()
        {
            ScreenManager.ShowLoadingIndicator(true);
            // The indicator is hidden before the code screen is pushed with the returned info
            // under this screen's cache key.
            model.CreateDeviceLinkCode(info =>
            {
                ScreenManager.HideLoadingIndicator();

                var preload = new DeviceLinkCodeShowScreen.Preloader(info);
                ScreenManager.AddScreenWithLoading(ScreenRoot.Content, preload, "Screen/DeviceLinkCodeShowScreen", CacheKey, null);
            });
        }

        void LinkDevice(string inputedUserId, string inputedDeviceLinkCode)
        {
            ScreenManager.ShowLoadingIndicator(true);
            model.LinkDevice(inputedUserId, inputedDeviceLinkCode, OnSuccessLinkDevice, OnFailureLinkDevice);
        }

        void OnSuccessLinkDevice()
        {
            ScreenManager.HideLoadingIndicator();
            // The alert is given SceneManager.RestartGame as its action, so a successful link
            // leads to a game restart.
            PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_TRANSFER_SUCSESS", SceneManager.RestartGame, true, true);
        }

        /// <summary>
        /// Failure shows the model's error message key in an alert and leaves the screen as it is,
        /// so the player can try again.
        /// </summary>
        void OnFailureLinkDevice(string errorMessageKey)
        {
            ScreenManager.HideLoadingIndicator();
            PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, errorMessageKey, true, true);
        }
    }
}
