using UnityEngine;
using Product.View;

namespace Product.UI.Effect
{
    /// <summary>
    /// Animatorで再生するエフェクト
    /// Initialize で親の下に生成し、Play でステートを再生する。
    /// 毎フレーム Update を呼ぶと、再生したステートの終了を IsEnd に反映する。
    /// </summary>
    public class AnimationEffect : EffectBase
    {
        /// <summary>
        /// 演出の区分(ステート名として使う)
        /// </summary>
        public enum Category
        {
            Start,
            End,
        }

        /// <summary>
        /// ターゲット配下のAnimator
        /// </summary>
        private Animator animator;

        /// <summary>
        /// ターゲット配下のAnimationイベント受け取り
        /// </summary>
        private AnimationEventDetector detector;

        /// <summary>
        /// 最後に再生したステート(未再生なら null)
        /// </summary>
        private string playedState;

        /// <summary>
        /// 一時停止中か
        /// </summary>
        private bool isPause;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">Effectのアセットパス</param>
        public AnimationEffect(string path, ResourceCacheKey key) : base(path, key)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">Effectのアセットパス</param>
        /// <param name="animationGroup">Animationグループ</param>
        /// <param name="isAutoDisposeOnEnd">アニメーションを終了時に削除するか</param>
        public AnimationEffect(string path, ResourceCacheKey key, int animationGroup, bool isAutoDisposeOnEnd)
            : base(path, key, animationGroup, isAutoDisposeOnEnd)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="target">ターゲットとなるGameObject</param>
        /// <param name="key">SEの読み込みに使うキャッシュキー</param>
        public AnimationEffect(GameObject target, ResourceCacheKey key) : base(target)
        {
            this.key = key;
        }

        /// <summary>
        /// 指定された親の直下にエフェクトを生成する
        /// </summary>
        public void Initialize(Transform parent)
        {
            Populate(parent);

            animator = target.GetComponentInChildren<Animator>(true);
            detector = target.GetComponentInChildren<AnimationEventDetector>(true);
            if (detector != null)
            {
                detector.SetExecuteHandler(OnAnimationEvent);
            }

            // Not ended until a state played by Play has reached its end.
            playedState = null;
            isPause = false;
            IsEnd = false;
        }

        /// <summary>
        /// 一時停止したアニメーションを再開する
        /// </summary>
        public override void Play()
        {
            if (!isPause)
            {
                return;
            }
            isPause = false;
            if (animator != null)
            {
                animator.speed = 1f;
            }
        }

        /// <summary>
        /// ステートを最初から再生する
        /// </summary>
        public void Play(string state)
        {
            Play(state, 0f);
        }

        /// <summary>
        /// ステートを指定位置(0~1)から再生する
        /// </summary>
        public void Play(string state, float normalizedTime)
        {
            playedState = state;
            isPause = false;
            IsEnd = false;

            if (animator == null)
            {
                return;
            }

            animator.speed = 1f;
            animator.Play(state, -1, normalizedTime);
            // Applies the new state at once, so IsEnd and IsCurrentState see it in this frame.
            animator.Update(0f);
        }

        /// <summary>
        /// 指定された親の直下に生成してステートを再生する
        /// </summary>
        public void Play(Transform parent, string state, float normalizedTime = 0f)
        {
            Initialize(parent);
            Play(state, normalizedTime);
        }

        /// <summary>
        /// 停止(次の Update で終了として扱う)
        /// </summary>
        public override void Stop()
        {
            isPause = false;
            if (animator != null)
            {
                animator.Stop();
            }
            IsEnd = true;
        }

        /// <summary>
        /// 一時停止
        /// </summary>
        public override void Pause()
        {
            isPause = true;
            if (animator != null)
            {
                animator.speed = 0f;
            }
        }

        /// <summary>
        /// 現在のステートが state か
        /// </summary>
        public bool IsCurrentState(string state)
        {
            if (animator == null)
            {
                return playedState == state;
            }
            return animator.GetCurrentAnimatorStateInfo(0).IsName(state);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public override void Update()
        {
            if (!needPopulate && !isPause && playedState != null && !IsEnd)
            {
                IsEnd = IsStateEnd();
            }

            base.Update();
        }

        public override void Dispose()
        {
            if (detector != null)
            {
                detector.RemoveExecuteHandler();
                detector = null;
            }
            animator = null;
            playedState = null;

            base.Dispose();
        }

        /// <summary>
        /// 再生中のステートが最後まで進んだか。ループするステートは終わらない。
        /// Animatorの無いエフェクトは再生するものが無いので、すぐに終了となる。
        /// </summary>
        private bool IsStateEnd()
        {
            if (animator == null)
            {
                return true;
            }
            if (animator.IsInTransition(0))
            {
                return false;
            }

            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            return !info.loop && 1f <= info.normalizedTime;
        }

        /// <summary>
        /// アニメーション中のイベント
        /// </summary>
        private void OnAnimationEvent(IAnimationEventInfo info)
        {
            switch (info.EventType)
            {
            case AnimationEventType.Se:
                SoundManager.PlaySe(((SeEventInfo)info).SeAssetPath, key, false);
                break;
            }
        }
    }
}
