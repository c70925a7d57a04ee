/*
 * Title-screen model that exposes the version label, the tutorial and account flags and the saved
 * story menu options, and runs login. The download flag and the title voice are fixed once in the
 * constructor. The other properties re-read the data managers on every access.
 */
using System;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// タイトルのModel
    /// </summary>
    public class TitleModel
    {
        /// <summary>
        /// バージョン
        /// </summary>
        public string Version
        {
            get { return string.Format(Localizer.Localize("UI_TITLE_VERSION_CODE"), AppConfig.ServerAppVersion); }
        }
        /// <summary>
        /// ダウンロードを行う必要があるか
        /// </summary>
        public bool IsNeedDownloadBundle { get; private set; }
        /// <summary>
        /// チュートリアル中か
        /// </summary>
        public bool IsInTutorial
        {
            get { return !AccountDM.IsEndTutorial; }
        }
        /// <summary>
        /// アカウントの登録がされているか
        /// </summary>
        public bool IsCreatedAccount
        {
            get { return AccountDM.IsCreatedAccount; }
        }
        /// <summary>
        /// メニューの設定情報
        /// </summary>
        public StoryMenuInfo MenuInfo
        {
            // Builds a new StoryMenuInfo on every read, so edits to a returned instance are not
            // saved until it is assigned back through the setter, which stores TextSpeed as an
            // int.
            get { return new StoryMenuInfo(OptionDM.GetStoryOption()); }
            set { OptionDM.SaveStoryOption(value.BgmVolume, value.SeVolume, value.VoiceVolume, (int)value.TextSpeed); }
        }
        public string StartVoicePath { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TitleModel()
        {
            var downloader = AppInitializer.GetAssetBundleDownloader();
            IsNeedDownloadBundle = !downloader.IsComplete;
            // Picks a random title voice by shuffling the title voice list and taking its first
            // entry.
            StartVoicePath = VoiceDM.GetVoices(VoiceType.Title).Shuffle().FirstOrDefault().AssetPath;
        }

        /// <summary>
        /// ログイン
        /// </summary>
        /// <param name="callback">完了時に呼ばれる</param>
        public void Login(Action callback)
        {
            // The user ID goes to the toast plugin before the caller's callback runs, so the
            // callback sees it already set.
            AccountDM.Login(() =>
            {
                //ユーザーIDをトースト側にも渡しておく
                ToastPluginDM.SetUserId(AccountDM.UserId);
                callback.SafeInvoke();
            }, false);
        }
    }
}
