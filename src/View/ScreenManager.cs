using System;
using UnityEngine;
using Product.UI.Exclusive;
using Product.View.Private;

namespace Product.View
{
    /// <summary>
    /// スクリーン管理クラス
    /// </summary>
    /// <remarks>
    /// Screens of a scene form a stack under ScreenRoot.Content: AddScreen covers the current
    /// screen with a new one and BackScreen closes the current one and brings back the one below.
    /// Parts, popups, the background, header, footer, loading indicator and tap effect are placed
    /// on the other roots. Everything of the scene is cleared when the scene changes.
    /// </remarks>
    public static class ScreenManager
    {
        /// <summary>
        /// 現在のスクリーン（なければnull）
        /// </summary>
        public static BaseScreen CurrentScreen
        {
            get { return ScreenManagerImpl.Instance.CurrentScreen; }
        }

        /// <summary>
        /// スクリーンを追加する
        /// </summary>
        /// <param name="root">配置する画面階層</param>
        /// <param name="preload">事前読み込み。スクリーンにPreloadとして渡される</param>
        /// <param name="path">スクリーンのプレハブのパス</param>
        /// <param name="cacheKey">スクリーンのキャッシュキー</param>
        /// <param name="callback">スクリーンが活性化した後に呼ばれる</param>
        public static void AddScreen(ScreenRoot root, IPreload preload, string path, ResourceCacheKey cacheKey, Action callback = null)
        {
            // Ignored while another screen move is running; the current screen may delay or
            // cancel the move in its OnLeaveScreen.
            ScreenManagerImpl.Instance.AddScreen(root, preload, path, cacheKey, callback, false);
        }

        /// <summary>
        /// ローディング表示付きでスクリーンを追加する
        /// </summary>
        public static void AddScreenWithLoading(ScreenRoot root, IPreload preload, string path, ResourceCacheKey cacheKey, Action callback = null)
        {
            // The loading indicator covers the preload and is hidden once the new screen is active.
            ScreenManagerImpl.Instance.AddScreen(root, preload, path, cacheKey, callback, true);
        }

        /// <summary>
        /// 現在のスクリーンを閉じて一つ前のスクリーンに戻る
        /// </summary>
        public static void BackScreen()
        {
            // Does nothing when there is no screen below the current one.
            ScreenManagerImpl.Instance.BackScreen();
        }

        /// <summary>
        /// パーツを追加する
        /// </summary>
        /// <param name="root">配置する画面階層</param>
        /// <param name="path">プレハブのパス</param>
        /// <param name="cacheKey">キャッシュキー</param>
        /// <param name="siblingIndex">階層内の順番。負の値なら最前面</param>
        public static T AddParts<T>(ScreenRoot root, string path, ResourceCacheKey cacheKey, int siblingIndex = -1) where T : Component
        {
            // The instance comes from the recycle pool; ResourceManager.ReturnRecyclePool gives it
            // back.
            return ScreenManagerImpl.Instance.AddParts<T>(root, path, cacheKey, siblingIndex);
        }

        /// <summary>
        /// 背景を設定する（前の背景は置き換える）
        /// </summary>
        public static void AddBackground(string texturePath, ResourceCacheKey cacheKey)
        {
            ScreenManagerImpl.Instance.AddBackground(texturePath, cacheKey);
        }

        /// <summary>
        /// 画面階層の親を取得する
        /// </summary>
        public static RectTransform GetParent(ScreenRoot root)
        {
            return ScreenManagerImpl.Instance.GetParent(root);
        }

        /// <summary>
        /// ローディングを表示する
        /// </summary>
        /// <param name="affectCamera">true: ローディングアニメーションを画面に出す / false: 操作を止めるだけ</param>
        public static void ShowLoadingIndicator(bool affectCamera = true)
        {
            // Calls nest: the indicator stays until HideLoadingIndicator has been called as many
            // times as this.
            ScreenManagerImpl.Instance.ShowLoadingIndicator(affectCamera);
        }

        /// <summary>
        /// ローディングを非表示にする
        /// </summary>
        public static void HideLoadingIndicator()
        {
            ScreenManagerImpl.Instance.HideLoadingIndicator();
        }

        /// <summary>
        /// ヘッダーを表示する
        /// </summary>
        public static void ShowHeader()
        {
            ScreenManagerImpl.Instance.ShowHeader();
        }

        /// <summary>
        /// ヘッダーを非表示にする
        /// </summary>
        public static void HideHeader()
        {
            ScreenManagerImpl.Instance.HideHeader();
        }

        /// <summary>
        /// ヘッダーの表示を更新する
        /// </summary>
        public static void UpdateHeader()
        {
            ScreenManagerImpl.Instance.UpdateHeader();
        }

        /// <summary>
        /// フッターを表示する
        /// </summary>
        public static void ShowFooter()
        {
            ScreenManagerImpl.Instance.ShowFooter();
        }

        /// <summary>
        /// フッターを非表示にする
        /// </summary>
        public static void HideFooter()
        {
            ScreenManagerImpl.Instance.HideFooter();
        }

        /// <summary>
        /// フッターの表示を更新する
        /// </summary>
        public static void UpdateFooter()
        {
            ScreenManagerImpl.Instance.UpdateFooter();
        }

        /// <summary>
        /// ヘッダーのフェードアニメーションを作成する（再生は呼び出し側）
        /// </summary>
        public static AbstractGoTween CreateHeaderFadeAnimation(float start, float end, float duration)
        {
            return ScreenManagerImpl.Instance.CreateHeaderFadeAnimation(start, end, duration);
        }

        /// <summary>
        /// フッターのフェードアニメーションを作成する（再生は呼び出し側）
        /// </summary>
        public static AbstractGoTween CreateFooterFadeAnimation(float start, float end, float duration)
        {
            return ScreenManagerImpl.Instance.CreateFooterFadeAnimation(start, end, duration);
        }

        /// <summary>
        /// 画面の操作を止める
        /// </summary>
        public static void Intercept()
        {
            // Holds the common exclusive group (_1) until ReleaseIntercept, so buttons, inputs and
            // screen taps are refused.
            ScreenManagerImpl.Instance.Intercept();
        }

        /// <summary>
        /// 画面の操作停止を解除する
        /// </summary>
        public static void ReleaseIntercept()
        {
            // Safe to call when nothing is intercepted.
            ScreenManagerImpl.Instance.ReleaseIntercept();
        }

        /// <summary>
        /// 次の画面タップ一回だけを受け取る
        /// </summary>
        /// <param name="onClick">タップされた時の処理</param>
        /// <param name="targetGroup">タップ時にロックする排他グループ</param>
        public static void InterceptOnce(Action onClick, ExclusiveGroup targetGroup = ExclusiveGroup._1)
        {
            // A full screen catcher is put in front of everything; the first tap on it runs
            // onClick and removes it. A new call replaces a catcher still waiting.
            ScreenManagerImpl.Instance.InterceptOnce(onClick, targetGroup);
        }

        /// <summary>
        /// InterceptOnceで待っているタップを取り消す
        /// </summary>
        public static void ReleaseInterceptOnce()
        {
            ScreenManagerImpl.Instance.ReleaseInterceptOnce();
        }

        /// <summary>
        /// タップエフェクトを初期化する
        /// </summary>
        public static void InitializeTapEffect()
        {
            // Made once and kept until the game restarts; later calls do nothing.
            ScreenManagerImpl.Instance.InitializeTapEffect();
        }

        /// <summary>
        /// 特殊なタップエフェクトを追加する
        /// </summary>
        public static void AddSpecialTapEffect(string effectPath, ResourceCacheKey cacheKey)
        {
            ScreenManagerImpl.Instance.AddSpecialTapEffect(effectPath, cacheKey);
        }

        /// <summary>
        /// 特殊なタップエフェクトを破棄する
        /// </summary>
        public static void DestoroySpecialTapEffect()
        {
            ScreenManagerImpl.Instance.DestroySpecialTapEffect();
        }
    }
}
