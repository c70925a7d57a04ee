/*
 * Keeps one persistent Game component that is created on first use of Instance. Creating it also
 * applies app-wide frame rate, vsync, shadow and portrait-lock settings. Resuming from a pause is
 * forwarded to AppInitializer.OnResume. OnConnectionError turns each ConnectError into a popup on
 * the error screen layer after releasing every ExclusiveWorker lock, and each popup's button
 * restarts the game through SceneManagerImpl.
 */
using UnityEngine;
using Product.View;
using Product.View.Scene;
using Product.DM;
using Product.View.Parts;
using Product.UI.Component;
using Product.UI.Exclusive;
using Product.View.Private;

namespace Product
{
    /// <summary>
    /// ゲーム.
    /// </summary>
    public class Game : MonoBehaviour
    {
        #region Singleton

        /// <summary>
        /// The instance.
        /// </summary>
        static Game instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static Game Instance
        {
            get
            {
                if (instance == null)
                {
                    // Lazy creation: the first caller builds the holder object, and later calls
                    // return the cached component. Unity's overloaded null check also treats a
                    // destroyed component as null, so a destroyed Game would be rebuilt here.
                    var go = new GameObject("Game");
                    // Keeps the holder alive across scene loads, so the singleton survives scene
                    // changes made by RestartGame and others.
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Game>();
                    // The global settings are applied once for each time the holder is created,
                    // not on every access.
                    instance.Initialize();
                }

                return instance;
            }
        }

        void OnApplicationPause(bool pauseStatus)
        {
            // Unity passes false when the app comes back to the foreground, so only a resume
            // triggers OnResume. Going into the background does nothing here.
            if (!pauseStatus)
            {
                AppInitializer.OnResume();
            }
        }

        #endregion

        public void Restart()
        {
            // Clears the cached font data and then releases all exclusive locks.
            BasicText.ResetFontData();
            ExclusiveWorker.Instance.UnlockAll();
        }

        /// <summary>
        /// Every handled error first releases all ExclusiveWorker locks so the popup can take
        /// input. isOpenDb only switches the button sound to DefaultD and, for maintenance, whether
        /// a button is shown at all. Any ConnectError value without a case reaches the default
        /// branch and throws.
        /// </summary>
        public void OnConnectionError(ConnectError error, string errorOptions, bool isOpenDb)
        {
            // エラーが発生した場合はスリープを許可する
            Screen.sleepTimeout = SleepTimeout.SystemSetting;

            switch (error)
            {
                case ConnectError.FileBroken:
                    ExclusiveWorker.Instance.UnlockAll();
                    PopupBaseParts.CreateSimple(ScreenRoot.Error,
                        "UI_TITLE_FILE_BROKEN",
                        "UI_DES_FILE_BROKEN",
                        PopupContentButton.Positive,
                        "UI_BUTTON_OK",
                        isOpenDb ? ButtonSoundType.DefaultD : ButtonSoundType.Default,
                        SceneManagerImpl.Instance.RestartGame);
                    break;

                case ConnectError.DiskFull:
                    ExclusiveWorker.Instance.UnlockAll();
                    PopupBaseParts.CreateSimple(ScreenRoot.Error,
                        "UI_TITLE_DOWNLOAD_CAPACITY_OVER_ERROR",
                        "UI_DES_DOWNLOAD_CAPACITY_OVER_ERROR",
                        PopupContentButton.Positive,
                        "UI_BUTTON_OK",
                        isOpenDb ? ButtonSoundType.DefaultD : ButtonSoundType.Default,
                        SceneManagerImpl.Instance.RestartGame);
                    break;

                case ConnectError.ForceUpdate:
                    ExclusiveWorker.Instance.UnlockAll();
                    // errorOptions must be JSON whose ios_store_url and android_store_url keys
                    // fill ForceUpdateInfo. Reading StoreUrl throws on a platform other than iOS,
                    // OSX or Android.
                    var forceUpdateInfo = JsonUtility.FromJson<View.Model.ForceUpdateInfo>(errorOptions);
                    PopupBaseParts.Create(ScreenRoot.Error, CommonPopupAttr.None, new ForceUpdateContent(forceUpdateInfo.StoreUrl, isOpenDb));
                    break;

                case ConnectError.MasterVersion:
                    ExclusiveWorker.Instance.UnlockAll();
                    PopupBaseParts.CreateSimple(ScreenRoot.Error,
                        "UI_TITLE_MASTER_VERSION",
                        "UI_DES_MASTER_VERSION",
                        PopupContentButton.Positive,
                        "UI_BUTTON_OK",
                        isOpenDb ? ButtonSoundType.DefaultD : ButtonSoundType.Default,
                        SceneManagerImpl.Instance.RestartGame);
                    break;

                case ConnectError.SessionExpired:
                    ExclusiveWorker.Instance.UnlockAll();
                    PopupBaseParts.CreateSimple(ScreenRoot.Error,
                        "UI_TITLE_SESSION_EXPIRED",
                        "UI_DES_SESSION_EXPIRED",
                        PopupContentButton.Positive,
                        "UI_BUTTON_OK",
                        isOpenDb ? ButtonSoundType.DefaultD : ButtonSoundType.Default,
                        SceneManagerImpl.Instance.RestartGame);
                    break;

                case ConnectError.Connection:
                    ExclusiveWorker.Instance.UnlockAll();
                    PopupBaseParts.CreateSimple(ScreenRoot.Error,
                        "UI_TITLE_CONNECTION",
                        "UI_DES_CONNECTION",
                        PopupContentButton.Positive,
                        "UI_BUTTON_OK",
                        isOpenDb ? ButtonSoundType.DefaultD : ButtonSoundType.Default,
                        SceneManagerImpl.Instance.RestartGame);
                    break;

                case ConnectError.TimeOut:
                    ExclusiveWorker.Instance.UnlockAll();
                    PopupBaseParts.CreateSimple(ScreenRoot.Error,
                        "UI_TITLE_TIMEOUT",
                        "UI_DES_TIMEOUT",
                        PopupContentButton.Positive,
                        "UI_BUTTON_OK",
                        isOpenDb ? ButtonSoundType.DefaultD : ButtonSoundType.Default,
                        SceneManagerImpl.Instance.RestartGame);
                    break;

                case ConnectError.Maintenance:
                    // True only when a screen is showing and the current scene is neither the
                    // title nor the opening. In that case the button is labelled to go back to the
                    // title.
                    var isInGame = ScreenManager.CurrentScreen != null && !SceneManager.IsCurrentScene<TitleScene>() && !SceneManager.IsCurrentScene<OpeningScene>();
                    var maintenanceInfo = JsonUtility.FromJson<View.Model.MaintenanceInfo>(errorOptions);
                    ExclusiveWorker.Instance.UnlockAll();
                    // Unlike the other cases, the body is the server-supplied message chosen by
                    // device language, not a localization key. When isOpenDb is false,
                    // PopupContentButton.None is passed instead of Positive.
                    PopupBaseParts.CreateSimple(ScreenRoot.Error,
                        "UI_TITLE_MAINTENANCE",
                        maintenanceInfo.Message,
                        isOpenDb ? PopupContentButton.Positive : PopupContentButton.None,
                        isInGame ? "UI_BUTTON_BACK2TITLE" : "UI_BUTTON_OK",
                        isOpenDb ? ButtonSoundType.DefaultD : ButtonSoundType.Default,
                        SceneManagerImpl.Instance.RestartGame);
                    break;

                case ConnectError.Fatal:
                    ExclusiveWorker.Instance.UnlockAll();
                    PopupBaseParts.CreateSimple(ScreenRoot.Error,
                        "UI_TITLE_FATAL",
                        "UI_DES_FATAL",
                        PopupContentButton.Positive,
                        "UI_BUTTON_OK",
                        isOpenDb ? ButtonSoundType.DefaultD : ButtonSoundType.Default,
                        SceneManagerImpl.Instance.RestartGame);
                    break;
                default:
                    // Unhandled enum values fail loudly instead of being ignored.
                    throw new System.NotImplementedException(string.Format("error type {0} is not implements.", error));
            }

        }

        /// <summary>
        /// 初期化.
        /// </summary>
        private void Initialize()
        {
            // ゲーム全体の性能設定
            Application.targetFrameRate = 30;
            // One vertical-blank wait per frame together with the 30 fps target set above.
            QualitySettings.vSyncCount = 1;
            QualitySettings.shadows = ShadowQuality.Disable;
            // The screen is fixed to portrait, and all four autorotate flags below are turned off,
            // so no rotation is allowed.
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
        }

    }

}
