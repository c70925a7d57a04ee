/*
 * Wraps a particle-system prefab as an effect driven by EffectBase. Initialize builds the instance
 * under a parent and caches every ParticleSystem in it, and Play, Pause and Stop act on that
 * cache. Update marks the effect ended once every system has stopped after a Play. Calls must come
 * in that order, because the playback methods do nothing until Initialize has filled the cache.
 */
using UnityEngine;

namespace Product.UI.Effect
{
    /// <summary>
    /// ParticleSystemで再生するエフェクト
    /// Initialize で親の下に生成し、Play でターゲット配下のパーティクルを全て再生する。
    /// </summary>
    public class ParticleEffect : EffectBase
    {
        /// <summary>
        /// ターゲット配下のParticleSystem
        /// </summary>
        private ParticleSystem[] particles;

        /// <summary>
        /// 一時停止中か
        /// </summary>
        private bool isPause;

        /// <summary>
        /// Initialize 後に Play したか
        /// </summary>
        private bool isPlayed;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">Effectのアセットパス</param>
        public ParticleEffect(string path, ResourceCacheKey key) : base(path, key)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">Effectのアセットパス</param>
        /// <param name="animationGroup">Animationグループ</param>
        /// <param name="isAutoDisposeOnEnd">アニメーションを終了時に削除するか</param>
        public ParticleEffect(string path, ResourceCacheKey key, int animationGroup, bool isAutoDisposeOnEnd)
            : base(path, key, animationGroup, isAutoDisposeOnEnd)
        {
        }

        /// <summary>
        /// 指定された親の直下にエフェクトを生成する
        /// </summary>
        public void Initialize(Transform parent)
        {
            Populate(parent);

            // Passing true also collects systems on inactive children, so they are controlled even
            // if they are switched on later.
            particles = target.GetComponentsInChildren<ParticleSystem>(true);
            isPause = false;
            // Not ended until the particles started by Play have all stopped.
            isPlayed = false;
            IsEnd = false;
        }

        /// <summary>
        /// 再生(一時停止中なら再開)
        /// </summary>
        public override void Play()
        {
            if (particles == null)
            {
                // Before Initialize, Play is a no-op and isPlayed stays false, so Update never
                // marks the effect ended.
                return;
            }

            isPause = false;
            isPlayed = true;
            IsEnd = false;
            for (int i = 0; i < particles.Length; i++)
            {
                // withChildren is false because the array already holds every nested system, so
                // each system is played once rather than again through its parent.
                particles[i].Play(false);
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public override void Stop()
        {
            isPause = false;
            if (particles != null)
            {
                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].Stop(false);
                }
            }
            // Stop sets IsEnd at once, without waiting for particles to fade, and does so even
            // when no particles were cached.
            IsEnd = true;
        }

        /// <summary>
        /// 一時停止
        /// </summary>
        public override void Pause()
        {
            if (particles == null)
            {
                return;
            }

            isPause = true;
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].Pause(false);
            }
        }

        /// <summary>
        /// 更新。全てのパーティクルが止まったら終了となる。
        /// </summary>
        public override void Update()
        {
            // A paused system does not report playing, so the check is skipped while paused. It
            // also waits for a Play, so an idle effect right after Initialize is not taken as
            // finished.
            if (!needPopulate && !isPause && isPlayed && !IsEnd)
            {
                // Assumes the effect has ended and clears the flag at the first system that is
                // still playing.
                IsEnd = true;
                for (int i = 0; i < particles.Length; i++)
                {
                    if (particles[i].isPlaying)
                    {
                        IsEnd = false;
                        break;
                    }
                }
            }

            base.Update();
        }

        public override void Dispose()
        {
            particles = null;

            base.Dispose();
        }
    }
}
