using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Product.UI.Exclusive;
using Product.View.Parts;

namespace Product.View.Private
{
    /// <summary>
    /// スクリーン管理クラス
    /// </summary>
    /// <remarks>
    /// One object, kept across scene loads, holds a child object for each ScreenRoot (in Unity each
    /// would be a canvas); they are created in enum order, so later roots are drawn in front.
    /// </remarks>
    public class ScreenManagerImpl : MonoBehaviour
    {
        private const string InterceptOncePartsPath = "Common/InterceptOnceParts";

        private static ScreenManagerImpl instance = null;

        /// <summary>
        /// インスタンス
        /// </summary>
        public static ScreenManagerImpl Instance
        {
            get
            {
                // Created on first access and kept across scene loads, so the roots and the
                // screen stack survive every LoadScene.
                if (instance == null)
                {
                    var go = new GameObject("ScreenManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<ScreenManagerImpl>();
                }
                return instance;
            }
        }

        //画面階層の親
        private readonly Dictionary<ScreenRoot, RectTransform> roots = new Dictionary<ScreenRoot, RectTransform>();

        //スクリーンのスタック（末尾が現在のスクリーン）
        private readonly List<BaseScreen> screens = new List<BaseScreen>();

        //スクリーン遷移中か
        private bool isMoving;

        //背景
        private BackgroundParts background;

        //ヘッダー、フッター
        private HeaderParts header;
        private FooterParts footer;

        //ローディング
        private SimpleLoadingParts loadingIndicator;
        private int loadingCount;

        //操作停止用の排他
        private ExclusiveInfo interceptInfo;

        //一回だけのタップ受付
        private InterceptOnceParts interceptOnceParts;

        //タップエフェクト
        private TapEffectParts tapEffect;

        /// <summary>
        /// 現在のスクリーン
        /// </summary>
        public BaseScreen CurrentScreen
        {
            get { return 0 < this.screens.Count ? this.screens[this.screens.Count - 1] : null; }
        }

        void Awake()
        {
            var self = this.transform as RectTransform;
            if (self != null)
            {
                self.sizeDelta = ViewConst.ReferenceResolution;
            }

            foreach (ScreenRoot root in Enum.GetValues(typeof(ScreenRoot)))
            {
                var go = new GameObject(root.ToString(), typeof(RectTransform));
                var rt = go.transform as RectTransform;
                rt.SetParent(this.transform, false);
                // Each root fills the whole screen.
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = Vector2.one;
                rt.pivot = new Vector2(0.5f, 0.5f);
                rt.sizeDelta = Vector2.zero;
                rt.anchoredPosition = Vector2.zero;
                rt.localScale = Vector3.one;
                this.roots.Add(root, rt);
            }
        }

        void Update()
        {
            if (this.tapEffect != null)
            {
                this.tapEffect.Update();
            }
        }

        /// <summary>
        /// 画面階層の親を取得する
        /// </summary>
        public RectTransform GetParent(ScreenRoot root)
        {
            return this.roots[root];
        }

        #region Screen

        /// <summary>
        /// スクリーンの追加
        /// </summary>
        public void AddScreen(ScreenRoot root, IPreload preload, string path, ResourceCacheKey cacheKey, Action callback, bool withLoading)
        {
            if (this.isMoving)
            {
                MyLogger.LogWarning("AddScreen: a screen move is already running. " + path);
                return;
            }

            var current = this.CurrentScreen;
            if (current == null)
            {
                this.StartMove(this.AddScreenRoutine(root, preload, path, cacheKey, callback, withLoading));
                return;
            }

            // The current screen decides when, or whether, the move goes ahead.
            current.OnLeaveScreen(() =>
            {
                this.StartMove(this.AddScreenRoutine(root, preload, path, cacheKey, callback, withLoading));
            });
        }

        /// <summary>
        /// 一つ前のスクリーンに戻る
        /// </summary>
        public void BackScreen()
        {
            if (this.screens.Count < 2)
            {
                MyLogger.LogWarning("BackScreen: no screen to go back to.");
                return;
            }
            if (this.isMoving)
            {
                MyLogger.LogWarning("BackScreen: a screen move is already running.");
                return;
            }

            var current = this.CurrentScreen;
            current.OnLeaveScreen(() =>
            {
                // The stack may have changed while the screen was deciding; only the screen that
                // agreed to leave is closed.
                if (this.CurrentScreen != current)
                {
                    return;
                }
                this.StartMove(this.BackScreenRoutine(current));
            });
        }

        /// <summary>
        /// 遷移の開始。遷移中なら受け付けない
        /// </summary>
        private void StartMove(IEnumerator routine)
        {
            if (this.isMoving)
            {
                MyLogger.LogWarning("ScreenManager: a screen move is already running.");
                return;
            }
            this.isMoving = true;
            this.StartCoroutine(routine);
        }

        private IEnumerator AddScreenRoutine(ScreenRoot root, IPreload preload, string path, ResourceCacheKey cacheKey, Action callback, bool withLoading)
        {
            if (withLoading)
            {
                this.ShowLoadingIndicator(true);
            }

            // The move goes on from the next frame, never inside the handler that asked for it: the screen left
            // removes its handlers (OnDisactive), perhaps from the very list that is calling it.
            yield return null;

            //スクリーンの読み込み
            bool isLoaded = false;
            ResourceManager.LoadAsync(path, cacheKey, _ => isLoaded = true);
            while (!isLoaded)
            {
                yield return null;
            }

            var screen = this.AddParts<BaseScreen>(root, path, cacheKey, -1);
            if (screen == null)
            {
                throw new Exception("screen component not found in " + path);
            }
            screen.Setup(root, preload, cacheKey);

            // The new screen is current (hidden) while it preloads, so a preload loads under its cache key.
            var prev = this.CurrentScreen;
            this.screens.Add(screen);
            screen.gameObject.SetActive(false);

            //事前読み込み
            if (preload != null)
            {
                preload.Load();
                while (!preload.Done)
                {
                    yield return null;
                }
            }
            screen.gameObject.SetActive(true);

            //準備完了待ち（新しいインスタンスはStartで完了する）
            while (!screen.IsReady)
            {
                yield return null;
            }

            //前のスクリーンを非活性
            if (prev != null)
            {
                prev.OnPredisactive();
                prev.OnDisactive();
                prev.gameObject.SetActive(false);
            }

            // Cleared before the screen is activated, so it may move on from its own OnActive.
            this.isMoving = false;

            if (withLoading)
            {
                this.HideLoadingIndicator();
            }

            screen.OnPreactive();
            screen.OnActive();

            callback.SafeInvoke();
        }

        private IEnumerator BackScreenRoutine(BaseScreen current)
        {
            var prev = this.screens[this.screens.Count - 2];

            // The screen below loads again what it needs, since caches may have been freed while
            // it was covered.
            if (prev.Preload != null)
            {
                prev.Preload.Load();
                while (!prev.Preload.Done)
                {
                    yield return null;
                }
            }

            current.OnPredisactive();
            current.OnDisactive();
            this.screens.Remove(current);
            ResourceManager.ReturnRecyclePool(current.gameObject);

            prev.gameObject.SetActive(true);
            prev.transform.SetAsLastSibling();
            this.isMoving = false;

            prev.OnPreactive();
            prev.OnActive();
        }

        #endregion

        #region Parts

        /// <summary>
        /// パーツの追加
        /// </summary>
        public T AddParts<T>(ScreenRoot root, string path, ResourceCacheKey cacheKey, int siblingIndex) where T : Component
        {
            var go = ResourceManager.GetSync<GameObject>(path, cacheKey);
            if (go == null)
            {
                throw new Exception("parts not found: " + path);
            }

            var t = go.transform;
            t.SetParent(this.roots[root], false);
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            t.localRotation = Quaternion.identity;
            if (siblingIndex < 0)
            {
                t.SetAsLastSibling();
            }
            else
            {
                t.SetSiblingIndex(siblingIndex);
            }
            return go.GetComponent<T>();
        }

        /// <summary>
        /// 背景の設定
        /// </summary>
        public void AddBackground(string texturePath, ResourceCacheKey cacheKey)
        {
            // The previous background goes back to the pool first, so the pooled object is
            // reused for the new texture.
            this.RemoveBackground();
            this.background = BackgroundParts.ShowAsBackground(texturePath, cacheKey);
        }

        private void RemoveBackground()
        {
            if (this.background != null)
            {
                ResourceManager.ReturnRecyclePool(this.background.gameObject);
            }
            this.background = null;
        }

        #endregion

        #region Loading

        /// <summary>
        /// ローディング表示
        /// </summary>
        public void ShowLoadingIndicator(bool affectCamera)
        {
            ++this.loadingCount;
            if (this.loadingIndicator != null)
            {
                return;
            }
            this.loadingIndicator = SimpleLoadingParts.Create(affectCamera);
            this.loadingIndicator.Show(null);
        }

        /// <summary>
        /// ローディング非表示
        /// </summary>
        public void HideLoadingIndicator()
        {
            if (this.loadingCount <= 0)
            {
                return;
            }
            --this.loadingCount;
            if (this.loadingCount > 0 || this.loadingIndicator == null)
            {
                return;
            }
            // The parts return themselves to the pool once faded out.
            var parts = this.loadingIndicator;
            this.loadingIndicator = null;
            parts.Hide(null);
        }

        #endregion

        #region Header / Footer

        /// <summary>
        /// ヘッダー表示
        /// </summary>
        public void ShowHeader()
        {
            if (this.header == null)
            {
                this.header = HeaderParts.Create();
            }
            this.header.gameObject.SetActive(true);
            this.header.UpdateView();
        }

        /// <summary>
        /// ヘッダー非表示
        /// </summary>
        public void HideHeader()
        {
            if (this.header != null)
            {
                this.header.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// ヘッダー更新
        /// </summary>
        public void UpdateHeader()
        {
            if (this.header != null && this.header.gameObject.activeSelf)
            {
                this.header.UpdateView();
            }
        }

        /// <summary>
        /// フッター表示
        /// </summary>
        public void ShowFooter()
        {
            if (this.footer == null)
            {
                this.footer = FooterParts.Create();
            }
            this.footer.gameObject.SetActive(true);
            this.footer.UpdateView();
        }

        /// <summary>
        /// フッター非表示
        /// </summary>
        public void HideFooter()
        {
            if (this.footer != null)
            {
                this.footer.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// フッター更新
        /// </summary>
        public void UpdateFooter()
        {
            if (this.footer != null && this.footer.gameObject.activeSelf)
            {
                this.footer.UpdateView();
            }
        }

        /// <summary>
        /// ヘッダーのフェード
        /// </summary>
        public AbstractGoTween CreateHeaderFadeAnimation(float start, float end, float duration)
        {
            if (this.header == null)
            {
                this.ShowHeader();
            }
            return this.header.CreateFadeAnimation(start, end, duration);
        }

        /// <summary>
        /// フッターのフェード
        /// </summary>
        public AbstractGoTween CreateFooterFadeAnimation(float start, float end, float duration)
        {
            if (this.footer == null)
            {
                this.ShowFooter();
            }
            return this.footer.CreateFadeAnimation(start, end, duration);
        }

        #endregion

        #region Intercept

        /// <summary>
        /// 操作停止
        /// </summary>
        public void Intercept()
        {
            if (this.interceptInfo == null)
            {
                // Lock time 0 keeps the lock until it is released.
                this.interceptInfo = new ExclusiveInfo(this);
                this.interceptInfo.TargetGroup = ExclusiveGroup._1;
                this.interceptInfo.LockTime = 0f;
            }
            this.interceptInfo.LockForce();
        }

        /// <summary>
        /// 操作停止の解除
        /// </summary>
        public void ReleaseIntercept()
        {
            if (this.interceptInfo != null)
            {
                this.interceptInfo.Unlock();
            }
        }

        /// <summary>
        /// 次のタップ一回を受け取る
        /// </summary>
        public void InterceptOnce(Action onClick, ExclusiveGroup targetGroup)
        {
            this.ReleaseInterceptOnce();
            var parts = this.AddParts<InterceptOnceParts>(ScreenRoot.Effect, InterceptOncePartsPath, ResourceCacheKey.Common, -1);
            var rt = parts.transform as RectTransform;
            if (rt != null)
            {
                // Covers the whole screen so any tap lands on it.
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = Vector2.one;
                rt.sizeDelta = Vector2.zero;
            }
            parts.Initialize(onClick, targetGroup);
            this.interceptOnceParts = parts;
        }

        /// <summary>
        /// 一回だけのタップ受付を取り消す
        /// </summary>
        public void ReleaseInterceptOnce()
        {
            var parts = this.interceptOnceParts;
            this.interceptOnceParts = null;
            // After its tap the parts has already returned itself to the pool (inactive).
            if (parts != null && parts.gameObject.activeSelf)
            {
                ResourceManager.ReturnRecyclePool(parts.gameObject);
            }
        }

        #endregion

        #region TapEffect

        /// <summary>
        /// タップエフェクトの初期化
        /// </summary>
        public void InitializeTapEffect()
        {
            if (this.tapEffect == null)
            {
                this.tapEffect = new TapEffectParts();
            }
        }

        /// <summary>
        /// 特殊タップエフェクトの追加
        /// </summary>
        public void AddSpecialTapEffect(string effectPath, ResourceCacheKey cacheKey)
        {
            this.InitializeTapEffect();
            this.tapEffect.AddEffect(effectPath, cacheKey);
        }

        /// <summary>
        /// 特殊タップエフェクトの破棄
        /// </summary>
        public void DestroySpecialTapEffect()
        {
            if (this.tapEffect != null)
            {
                this.tapEffect.DestroyAddedEffect();
            }
        }

        #endregion

        #region Clear

        /// <summary>
        /// シーン遷移時の解除処理
        /// </summary>
        /// <remarks>
        /// The screens of the leaving scene are deactivated and, with everything else put on the
        /// background, content, HUD, popup and prewarm roots, returned to the pool. The header,
        /// footer, effects (the scene loading overlay among them) and error popups stay.
        /// </remarks>
        public void ClearScene()
        {
            this.StopAllCoroutines();
            this.isMoving = false;

            var current = this.CurrentScreen;
            if (current != null)
            {
                current.OnPredisactive();
                current.OnDisactive();
            }
            for (int i = this.screens.Count - 1; 0 <= i; --i)
            {
                if (this.screens[i] != null)
                {
                    ResourceManager.ReturnRecyclePool(this.screens[i].gameObject);
                }
            }
            this.screens.Clear();

            this.RemoveBackground();
            this.ReleaseInterceptOnce();
            this.ReleaseIntercept();
            // The special effect comes from the scene's cache, which is about to be freed.
            this.DestroySpecialTapEffect();

            this.ReturnChildren(ScreenRoot.Prewarm);
            this.ReturnChildren(ScreenRoot.Background);
            this.ReturnChildren(ScreenRoot.Content);
            this.ReturnChildren(ScreenRoot.Hud);
            this.ReturnChildren(ScreenRoot.Popup);
        }

        /// <summary>
        /// 再起動時の全解除処理
        /// </summary>
        public void Clear()
        {
            this.ClearScene();

            if (this.tapEffect != null)
            {
                this.tapEffect.Destroy();
                this.tapEffect = null;
            }

            this.header = null;
            this.footer = null;
            this.loadingIndicator = null;
            this.loadingCount = 0;
            this.interceptInfo = null;

            this.ReturnChildren(ScreenRoot.Header);
            this.ReturnChildren(ScreenRoot.Footer);
            this.ReturnChildren(ScreenRoot.Effect);
            this.ReturnChildren(ScreenRoot.Error);
        }

        /// <summary>
        /// 画面階層の子を全てプールに返す（プールのものでなければ破棄される）
        /// </summary>
        private void ReturnChildren(ScreenRoot root)
        {
            var parent = this.roots[root];
            var children = new List<GameObject>();
            foreach (Transform child in parent)
            {
                children.Add(child.gameObject);
            }
            for (int i = 0; i < children.Count; ++i)
            {
                ResourceManager.ReturnRecyclePool(children[i]);
            }
        }

        #endregion
    }
}
