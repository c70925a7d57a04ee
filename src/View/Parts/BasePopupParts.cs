/*
 * Base class for popups that animate in and out. Open fades the background from 0 to
 * backgroundAlpha. After openDelay it fades the content in and moves it from ContentsMoveDir to
 * offsetY. Close plays the reverse immediately, then returns the object to the recycle pool unless
 * it has already been destroyed. Only one flow is held in tween at a time, and every Open or Close
 * destroys the previous flow first. Open and Close raise and lower a popup count in SceneManager,
 * so they are meant to be called in pairs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// ポップアップのベースクラス
    /// </summary>
    public abstract class BasePopupParts : MonoBehaviour
    {
        [SerializeField]
        protected Graphic background;
        [SerializeField]
        protected CanvasGroup contentRoot;

        // 開く時のアニメーションid
        protected int animationId = 1;

        // オフセット量
        protected float offsetY;

        // バックグラウンドのα値
        protected float backgroundAlpha = 0.5f;

        // 開き始めるまでの時間
        protected float openDelay;

        /// <summary>
        /// This holds the running open or close flow. It is null when no animation is running.
        /// </summary>
        protected AbstractGoTween tween;

        // 途中で崩壊させているときにturnが続くことがあるのでそのフラグ
        protected bool isAlreadyDestroy;

        // コンテンツの移動方向
        protected static readonly Vector3 ContentsMoveDir = new Vector3(0, -100);

        public int AnimationId
        {
            set
            {
                animationId = value;
            }

            get
            {
                return animationId;
            }
        }

        private void OnDestroy()
        {
            // This lets a close flow that finishes after destruction skip returning a destroyed
            // object to the pool.
            isAlreadyDestroy = true;
        }

        /// <summary>
        /// 開く
        /// </summary>
        public virtual void Open()
        {
            DestroyTweens();
            InitializeAnimation();
            // The flow is tagged with animationId. On completion it drops its tween before calling
            // OnOpened, so overrides see tween as null.
            tween =
                new GoTweenFlow(new GoTweenCollectionConfig().setId(animationId).onComplete(_ =>
                {
                    DestroyTweens();
                    OnOpened();
                }))
                .insert(0, background.FadeFromTo(0, backgroundAlpha))
                .insert(openDelay, contentRoot.FadeFromTo(0, 1))
                .insert(openDelay, contentRoot.transform.LocalMoveTo(new Vector3(0, offsetY, 0)));
            tween.play();
            // The popup count rises when the opening starts, not when the animation finishes.
            SceneManager.IncrementPopupCount();
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        public virtual void Close()
        {
            DestroyTweens();
            tween =
                new GoTweenFlow(new GoTweenCollectionConfig().setId(animationId).onComplete(_ =>
                {
                    DestroyTweens();
                    OnClosed();
                    if (!isAlreadyDestroy)
                    {
                        ResourceManager.ReturnRecyclePool(gameObject);
                    }
                }))
                .insert(0, background.FadeFromTo(backgroundAlpha, 0))
                .insert(0, contentRoot.FadeFromTo(1, 0))
                .insert(0, contentRoot.transform.LocalMoveTo(new Vector3(0, offsetY, 0) + ContentsMoveDir));
            tween.play();
            // The count drops as soon as closing starts, before the flow completes.
            SceneManager.DecrementPopupCount();
        }

        /// <summary>
        /// アニメーションの初期化
        /// </summary>
        protected virtual void InitializeAnimation()
        {
            // This sets the first frame of Open: a transparent background, hidden content, and
            // content placed at ContentsMoveDir.
            background.color = new Color(0f, 0f, 0f, 0f);
            contentRoot.alpha = 0f;
            contentRoot.transform.localPosition = ContentsMoveDir;
        }

        /// <summary>
        /// Twinを破棄
        /// コルーチン開始前は破棄しておくこと
        /// </summary>
        protected virtual void DestroyTweens()
        {
            tween.SafeDestroy();
            // Clearing the field lets the next Open or Close start from an empty slot.
            tween = null;
        }

        /// <summary>
        /// ポップアップを開いた時の動作(Tween後
        /// </summary>
        protected virtual void OnOpened()
        {
            // The delay applies to one opening only. A later Open starts the content at once
            // unless a subclass sets openDelay again.
            openDelay = 0f;
        }

        /// <summary>
        /// ポップアップを閉じた時の動作(Tween後
        /// </summary>
        protected virtual void OnClosed()
        {
            // The offset applies until the popup closes. The next Open moves content to y = 0
            // unless offsetY is set again.
            offsetY = 0f;
        }
    }
}
