/*
 * Backs the loading screen by exposing the app's asset bundle downloader and its completion state.
 * DownloadEnd clears the first-download option once and records the first-download tracking event.
 */
using Product.DM;

namespace Product.View.Model
{
    public class LoadingModel
    {
        public AppInitializer.AssetBundleDownloader Downloader { get; private set; }

        /// <summary>
        /// true: 無料シナリオを読んでいるプレイヤー
        /// </summary>
        public bool IsInTutorial { get { return !AccountDM.IsEndTutorial; } }

        /// <summary>
        /// アセットバンドルダウンロードが完了しているか
        /// </summary>
        public bool IsComplete { get { return Downloader.IsComplete; } }

        public bool IsInFirstDownload { get { return OptionDM.IsInFirstDownload; } }

        public LoadingModel()
        {
            Downloader = AppInitializer.GetAssetBundleDownloader();
        }

        /// <summary>
        /// アセットバンドルダウンロード完了時の処理
        /// </summary>
        public void DownloadEnd()
        {
            // Returns early once the first download is cleared, so repeat calls never send the
            // tracking event twice.
            if (!OptionDM.IsInFirstDownload) { return; }
            OptionDM.UpdateInFirstDownload(false);
            FoxPluginDM.TrackFirstDownloadContentsEnd();
        }

        /// <summary>
        /// 無料シナリオの最初のストーリーを取得する
        /// </summary>
        public StoryMainEpisodeInfo GetTutorialStory()
        {
            return new StoryMainEpisodeInfo(StoryDM.GetTutorialStory1());
        }
    }
}
