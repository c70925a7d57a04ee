/*
 * Plays background music, voice and sound effects through Unity AudioSources on one lazily created
 * object, loading each clip through ResourceManager.GetAsync before it starts. BGM and voice each
 * own a single source plus a request counter: every play or immediate stop bumps the counter, and
 * a load callback whose captured number no longer matches does nothing. SEs share a growing pool
 * of sources, and a source counts as taken while it has an entry in sePaths, from the moment it is
 * picked until it is released or found finished. Non-immediate stops fade the volume to zero with
 * a Go tween and reset the source when the tween completes.
 */
using System.Collections.Generic;
using UnityEngine;
using Product.DM;

namespace Product.View.Private
{
    /// <summary>
    /// サウンド管理クラス
    /// </summary>
    /// <remarks>
    /// One object, kept across scene loads, carries an AudioSource for the BGM, one for the voice
    /// and as many as are needed for SEs. A clip is loaded before it plays; a request that is
    /// replaced while its clip is still loading is dropped when the load finishes.
    /// </remarks>
    public class SoundManagerImpl : MonoBehaviour
    {
        /// <summary>
        /// Fade-out time in seconds for stops that are not immediate.
        /// </summary>
        private const float FadeOutTime = 0.5f;

        /// <summary>
        /// Set only by Instance; the object holding it is kept by DontDestroyOnLoad, so one manager
        /// serves every scene.
        /// </summary>
        private static SoundManagerImpl instance = null;

        /// <summary>
        /// インスタンス
        /// </summary>
        public static SoundManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("SoundManager");
                    DontDestroyOnLoad(go);
                    // Unity runs Awake inside AddComponent, so the AudioSources exist before
                    // Instance returns and the properties below can use them at once.
                    instance = go.AddComponent<SoundManagerImpl>();
                }
                return instance;
            }
        }

        //BGM
        private AudioSource bgmSource;
        /// <summary>
        /// Path of the BGM being loaded, played or paused; null when there is none, and also while
        /// a BGM fades out.
        /// </summary>
        private string bgmPath;
        /// <summary>
        /// Request number; a load callback that captured an older number is ignored.
        /// </summary>
        private int bgmRequest;
        private bool isBgmLoading;
        /// <summary>
        /// Kept apart from the source because AudioSource.isPlaying is false while paused, so
        /// without it a paused BGM would look stopped.
        /// </summary>
        private bool isBgmPaused;
        private AbstractGoTween bgmFade;

        //ボイス
        private AudioSource voiceSource;
        private string voicePath;
        private int voiceRequest;
        private bool isVoiceLoading;
        private AbstractGoTween voiceFade;

        //SE（再生中のソースとそのパス）
        private readonly List<AudioSource> seSources = new List<AudioSource>();
        /// <summary>
        /// A source with an entry here is taken: loading, playing, or finished but not yet
        /// reclaimed by GetFreeSeSource. The stored path lets StopSe and the load callbacks tell
        /// which SE owns the source.
        /// </summary>
        private readonly Dictionary<AudioSource, string> sePaths = new Dictionary<AudioSource, string>();

        private float bgmVolume = 0.5f;
        private float seVolume = 0.5f;
        private float voiceVolume = 0.5f;

        /// <summary>
        /// BGMの音量
        /// </summary>
        public float BgmVolume
        {
            get { return this.bgmVolume; }
            set
            {
                // Out-of-range values are clamped, so 1.3 becomes 1 and -0.2 becomes 0.
                this.bgmVolume = Mathf.Clamp01(value);
                // A fading BGM keeps fading; the new volume applies to the next one.
                if (this.bgmFade == null)
                {
                    this.bgmSource.volume = this.bgmVolume;
                }
            }
        }

        /// <summary>
        /// SEの音量
        /// </summary>
        public float SeVolume
        {
            get { return this.seVolume; }
            set
            {
                this.seVolume = Mathf.Clamp01(value);
                for (int i = 0; i < this.seSources.Count; ++i)
                {
                    // Applied to every pooled source, free ones too; GetFreeSeSource and
                    // ReleaseSeSource set it again when a source changes hands.
                    this.seSources[i].volume = this.seVolume;
                }
            }
        }

        /// <summary>
        /// ボイスの音量
        /// </summary>
        public float VoiceVolume
        {
            get { return this.voiceVolume; }
            set
            {
                this.voiceVolume = Mathf.Clamp01(value);
                if (this.voiceFade == null)
                {
                    this.voiceSource.volume = this.voiceVolume;
                }
            }
        }

        /// <summary>
        /// BGMを再生中か（読み込み中、フェードアウト中を含む。一時停止中は含まない）
        /// </summary>
        public bool IsPlayingBgm
        {
            // bgmPath is not consulted, so this stays true through a fade-out even though the path
            // is already null.
            get { return this.isBgmLoading || this.bgmSource.isPlaying; }
        }

        /// <summary>
        /// ボイスを再生中か（読み込み中を含む）
        /// </summary>
        public bool IsPlayingVoice
        {
            get { return this.isVoiceLoading || this.voiceSource.isPlaying; }
        }

        void Awake()
        {
            this.bgmSource = this.CreateSource(true);
            this.voiceSource = this.CreateSource(false);

            // The 0.5 initial values above last only until here, where the saved options replace
            // them.
            this.bgmVolume = OptionDM.BgmVolume;
            this.seVolume = OptionDM.SeVolume;
            this.voiceVolume = OptionDM.VoiceVolume;
            this.bgmSource.volume = this.bgmVolume;
            this.voiceSource.volume = this.voiceVolume;
        }

        private AudioSource CreateSource(bool isLoop)
        {
            // Sources start without a clip, so nothing plays until a clip is set and Play called.
            var source = this.gameObject.AddComponent<AudioSource>();
            source.loop = isLoop;
            return source;
        }

        #region BGM

        /// <summary>
        /// BGM再生
        /// </summary>
        public void PlayBgm(string path, ResourceCacheKey cacheKey)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // The same BGM keeps playing; a fade-out of it is called off.
            if (this.bgmPath == path && (this.isBgmLoading || this.bgmSource.isPlaying || this.isBgmPaused))
            {
                if (this.bgmFade != null)
                {
                    this.KillFade(ref this.bgmFade);
                    this.bgmSource.volume = this.bgmVolume;
                }
                // Asking again for a paused BGM resumes it where it was rather than restarting it.
                if (this.isBgmPaused)
                {
                    this.isBgmPaused = false;
                    this.bgmSource.UnPause();
                }
                return;
            }

            // Any other path, or the same one once stopped, goes through a full stop first; asking
            // twice for a path still loading starts no second load because of the check above.
            this.StopBgmImmediate();
            this.bgmPath = path;
            this.isBgmLoading = true;
            // The number is taken before GetAsync is called, so the check in the callback holds
            // even if the clip arrives before GetAsync returns.
            int request = ++this.bgmRequest;
            ResourceManager.GetAsync<AudioClip>(path, cacheKey, clip =>
            {
                // A later PlayBgm or StopBgmImmediate has bumped bgmRequest, so this clip is
                // stale; isBgmLoading is left to whichever call replaced the request.
                if (request != this.bgmRequest)
                {
                    return;
                }
                this.isBgmLoading = false;
                this.bgmSource.clip = clip;
                this.bgmSource.loop = true;
                this.bgmSource.volume = this.bgmVolume;
                this.bgmSource.Play();
            });
        }

        /// <summary>
        /// BGM停止。pathを指定した場合は現在のBGMがそれの時だけ止める
        /// </summary>
        public void StopBgm(string path, bool isImmediate)
        {
            // A null path stops whatever BGM there is; a non-null path that differs does nothing,
            // and during a fade-out every non-null path differs because bgmPath is already null.
            if (path != null && path != this.bgmPath)
            {
                return;
            }

            // Nothing is heard while loading, paused or stopped, so there is nothing to fade and
            // the state is reset at once.
            if (isImmediate || this.isBgmLoading || this.isBgmPaused || !this.bgmSource.isPlaying)
            {
                this.StopBgmImmediate();
                return;
            }

            // A second non-immediate stop during a fade leaves the running fade as it is.
            if (this.bgmFade != null)
            {
                return;
            }

            // The path is dropped at once, so a PlayBgm during the fade starts afresh.
            this.bgmPath = null;
            var source = this.bgmSource;
            // The source is captured so the completion handler resets that same object; the user
            // volume is restored after Stop so the next BGM does not start silent.
            this.bgmFade = source.SoundFade(source.volume, 0f, FadeOutTime, GoEaseType.Linear, tw =>
            {
                this.bgmFade = null;
                source.Stop();
                source.clip = null;
                source.volume = this.bgmVolume;
            });
            this.bgmFade.play();
            Go.addTween(this.bgmFade);
        }

        /// <summary>
        /// BGMの一時停止と再開の切り替え
        /// </summary>
        public void TogglePauseBgm(string path)
        {
            // Only the current path toggles; while loading there is no playing source to pause.
            if (path != this.bgmPath || this.isBgmLoading)
            {
                return;
            }

            if (this.isBgmPaused)
            {
                this.isBgmPaused = false;
                this.bgmSource.UnPause();
            }
            else if (this.bgmSource.isPlaying)
            {
                this.isBgmPaused = true;
                this.bgmSource.Pause();
            }
        }

        private void StopBgmImmediate()
        {
            // Any load still running for the old BGM is dropped when it comes back.
            ++this.bgmRequest;
            this.KillFade(ref this.bgmFade);
            this.isBgmLoading = false;
            this.isBgmPaused = false;
            this.bgmPath = null;
            this.bgmSource.Stop();
            this.bgmSource.clip = null;
            this.bgmSource.volume = this.bgmVolume;
        }

        #endregion

        #region SE

        /// <summary>
        /// SE再生
        /// </summary>
        public void PlaySe(string path, ResourceCacheKey cacheKey, bool isLoop)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // The returned source already has the current SE volume and no other SE has claimed
            // it.
            var source = this.GetFreeSeSource();
            // Reserved now, so another SE asked for during the load takes a different source.
            this.sePaths[source] = path;
            ResourceManager.GetAsync<AudioClip>(path, cacheKey, clip =>
            {
                string current;
                // Stopped while loading: the source was freed, or given to another SE.
                if (!this.sePaths.TryGetValue(source, out current) || current != path)
                {
                    return;
                }
                source.clip = clip;
                // Loop is set on every play, since ReleaseSeSource puts it back to false.
                source.loop = isLoop;
                source.volume = this.seVolume;
                source.Play();
            });
        }

        /// <summary>
        /// 指定のSEを停止
        /// </summary>
        public void StopSe(string path, bool isImmediate)
        {
            // Matches are gathered first because ReleaseSeSource removes entries from sePaths, and
            // changing a Dictionary inside foreach throws InvalidOperationException. A null or
            // unknown path matches nothing, since PlaySe never stores an empty path.
            var targets = new List<AudioSource>();
            foreach (var pair in this.sePaths)
            {
                if (pair.Value == path)
                {
                    targets.Add(pair.Key);
                }
            }

            for (int i = 0; i < targets.Count; ++i)
            {
                var source = targets[i];
                // A source still loading is not playing, so it is freed at once and its load
                // callback later finds no entry and drops the clip.
                if (isImmediate || !source.isPlaying)
                {
                    this.ReleaseSeSource(source);
                    continue;
                }

                // The fade lowers only the source volume; ReleaseSeSource puts seVolume back when
                // it frees the source.
                var fade = source.SoundFade(source.volume, 0f, FadeOutTime, GoEaseType.Linear, tw =>
                {
                    string current;
                    // Only released if it still plays this SE, not one started on it since.
                    if (this.sePaths.TryGetValue(source, out current) && current == path)
                    {
                        this.ReleaseSeSource(source);
                    }
                });
                fade.play();
                Go.addTween(fade);
            }
        }

        /// <summary>
        /// 全SE停止
        /// </summary>
        public void StopAllSe()
        {
            // Keys are copied for the same reason as in StopSe: ReleaseSeSource removes them.
            var targets = new List<AudioSource>(this.sePaths.Keys);
            for (int i = 0; i < targets.Count; ++i)
            {
                this.ReleaseSeSource(targets[i]);
            }
        }

        private AudioSource GetFreeSeSource()
        {
            for (int i = 0; i < this.seSources.Count; ++i)
            {
                var source = this.seSources[i];
                // A reserved source with no clip is still loading and keeps its reservation; one
                // that has a clip and has stopped has finished. For example, with A playing, B
                // finished and C loading, B is reclaimed and returned.
                if (this.sePaths.ContainsKey(source) && !source.isPlaying && source.clip != null)
                {
                    // Finished one-shot SEs give their source back here.
                    this.sePaths.Remove(source);
                    source.clip = null;
                }
                if (!this.sePaths.ContainsKey(source))
                {
                    source.volume = this.seVolume;
                    return source;
                }
            }

            // Every pooled source is taken, so the pool grows by one; sources are never removed
            // from it.
            var added = this.CreateSource(false);
            added.volume = this.seVolume;
            this.seSources.Add(added);
            return added;
        }

        private void ReleaseSeSource(AudioSource source)
        {
            // Loop is reset so a looping SE does not carry over to the next SE given this source.
            this.sePaths.Remove(source);
            source.Stop();
            source.clip = null;
            source.loop = false;
            source.volume = this.seVolume;
        }

        #endregion

        #region Voice

        /// <summary>
        /// ボイス再生
        /// </summary>
        public void PlayVoice(string path, ResourceCacheKey cacheKey)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // Unlike PlayBgm there is no same-path check, so playing the current voice again
            // restarts it from the beginning.
            this.StopVoiceImmediate();
            this.voicePath = path;
            this.isVoiceLoading = true;
            int request = ++this.voiceRequest;
            ResourceManager.GetAsync<AudioClip>(path, cacheKey, clip =>
            {
                if (request != this.voiceRequest)
                {
                    return;
                }
                this.isVoiceLoading = false;
                this.voiceSource.clip = clip;
                this.voiceSource.volume = this.voiceVolume;
                this.voiceSource.Play();
            });
        }

        /// <summary>
        /// ボイス停止。pathを指定した場合は現在のボイスがそれの時だけ止める
        /// </summary>
        public void StopVoice(string path, bool isImmediate)
        {
            if (path != null && path != this.voicePath)
            {
                return;
            }

            // Voice has no paused state, so only loading or silence skips the fade.
            if (isImmediate || this.isVoiceLoading || !this.voiceSource.isPlaying)
            {
                this.StopVoiceImmediate();
                return;
            }

            if (this.voiceFade != null)
            {
                return;
            }

            // Cleared at the start of the fade, as for BGM, so StopVoice with this path during the
            // fade does nothing.
            this.voicePath = null;
            var source = this.voiceSource;
            this.voiceFade = source.SoundFade(source.volume, 0f, FadeOutTime, GoEaseType.Linear, tw =>
            {
                this.voiceFade = null;
                source.Stop();
                source.clip = null;
                source.volume = this.voiceVolume;
            });
            this.voiceFade.play();
            Go.addTween(this.voiceFade);
        }

        private void StopVoiceImmediate()
        {
            // Bumping the request makes any load still in flight drop its clip.
            ++this.voiceRequest;
            this.KillFade(ref this.voiceFade);
            this.isVoiceLoading = false;
            this.voicePath = null;
            this.voiceSource.Stop();
            this.voiceSource.clip = null;
            this.voiceSource.volume = this.voiceVolume;
        }

        #endregion

        /// <summary>
        /// 全サウンドの停止と状態の初期化（再起動時）
        /// </summary>
        public void Clear()
        {
            // The immediate stops kill any fades first, so the volume setters below reach the
            // sources directly.
            this.StopBgmImmediate();
            this.StopVoiceImmediate();
            this.StopAllSe();

            // Volumes are read again, as the saved options may have been reset.
            this.BgmVolume = OptionDM.BgmVolume;
            this.SeVolume = OptionDM.SeVolume;
            this.VoiceVolume = OptionDM.VoiceVolume;
        }

        /// <summary>
        /// Taken by ref so the caller's field itself becomes null, which the volume setters and the
        /// stop methods read as no fade running.
        /// </summary>
        private void KillFade(ref AbstractGoTween fade)
        {
            if (fade != null)
            {
                fade.destroy();
                fade = null;
            }
        }
    }
}
