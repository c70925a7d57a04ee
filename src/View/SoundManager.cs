using Product.View.Private;

namespace Product.View
{
    /// <summary>
    /// サウンド管理クラス
    /// </summary>
    /// <remarks>
    /// Sounds are named by asset path ("bundle|asset") and loaded through ResourceManager under the
    /// given cache key before they play. One BGM and one voice play at a time; SEs may overlap.
    /// Volumes start from the saved options (OptionDM).
    /// </remarks>
    public static class SoundManager
    {
        /// <summary>
        /// BGMを再生中か（フェードアウト中も含む）
        /// </summary>
        public static bool IsPlayingBgm
        {
            get { return SoundManagerImpl.Instance.IsPlayingBgm; }
        }

        /// <summary>
        /// ボイスを再生中か
        /// </summary>
        public static bool IsPlayingVoice
        {
            get { return SoundManagerImpl.Instance.IsPlayingVoice; }
        }

        /// <summary>
        /// BGMを再生する
        /// </summary>
        /// <param name="path">アセットパス</param>
        /// <param name="cacheKey">キャッシュキー</param>
        public static void PlayBgm(string path, ResourceCacheKey cacheKey)
        {
            // The same BGM already playing carries on from where it is; another one replaces it.
            SoundManagerImpl.Instance.PlayBgm(path, cacheKey);
        }

        /// <summary>
        /// 現在のBGMを停止する
        /// </summary>
        /// <param name="isImmediate">true: 即停止 / false: フェードアウト</param>
        public static void StopCurrentBgm(bool isImmediate = false)
        {
            SoundManagerImpl.Instance.StopBgm(null, isImmediate);
        }

        /// <summary>
        /// 現在のBGMが指定のものなら停止する
        /// </summary>
        public static void StopCurrentBgm(string path, bool isImmediate = false)
        {
            SoundManagerImpl.Instance.StopBgm(path, isImmediate);
        }

        /// <summary>
        /// 現在のBGMが指定のものなら一時停止と再開を切り替える
        /// </summary>
        public static void TogglePauseCurrentBgm(string path)
        {
            SoundManagerImpl.Instance.TogglePauseBgm(path);
        }

        /// <summary>
        /// SEを再生する
        /// </summary>
        /// <param name="path">アセットパス（空なら何もしない）</param>
        /// <param name="cacheKey">キャッシュキー</param>
        /// <param name="isLoop">ループするか</param>
        public static void PlaySe(string path, ResourceCacheKey cacheKey, bool isLoop = false)
        {
            SoundManagerImpl.Instance.PlaySe(path, cacheKey, isLoop);
        }

        /// <summary>
        /// 指定のSEを停止する
        /// </summary>
        public static void StopSe(string path, bool isImmediate = false)
        {
            SoundManagerImpl.Instance.StopSe(path, isImmediate);
        }

        /// <summary>
        /// 全てのSEを停止する
        /// </summary>
        public static void StopAllSe()
        {
            SoundManagerImpl.Instance.StopAllSe();
        }

        /// <summary>
        /// ボイスを再生する
        /// </summary>
        public static void PlayVoice(string path, ResourceCacheKey cacheKey)
        {
            // A voice cuts off the one playing before it.
            SoundManagerImpl.Instance.PlayVoice(path, cacheKey);
        }

        /// <summary>
        /// 現在のボイスを停止する
        /// </summary>
        public static void StopCurrentVoice(bool isImmediate = false)
        {
            SoundManagerImpl.Instance.StopVoice(null, isImmediate);
        }

        /// <summary>
        /// 現在のボイスが指定のものなら停止する
        /// </summary>
        public static void StopVoice(string path, bool isImmediate = false)
        {
            SoundManagerImpl.Instance.StopVoice(path, isImmediate);
        }

        /// <summary>
        /// BGMの音量を更新する
        /// </summary>
        public static void UpdateBgmVolume(float volume)
        {
            SoundManagerImpl.Instance.BgmVolume = volume;
        }

        /// <summary>
        /// SEの音量を更新する
        /// </summary>
        public static void UpdateSeVolume(float volume)
        {
            SoundManagerImpl.Instance.SeVolume = volume;
        }

        /// <summary>
        /// ボイスの音量を更新する
        /// </summary>
        public static void UpdateVoiceVolume(float volume)
        {
            SoundManagerImpl.Instance.VoiceVolume = volume;
        }
    }
}
