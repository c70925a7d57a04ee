/*
 * Static front for SceneManagerImpl: each member forwards to SceneManagerImpl.Instance, which is
 * created on first use, so calling any member also sets up the persistent manager object.
 */
using System.Collections.Generic;
using UnityEngine;
using Product.View.Private;

namespace Product.View
{
    /// <summary>
    /// シーン管理クラス
    /// </summary>
    public static class SceneManager
    {
        /// <summary>
        /// 現在のシーン
        /// </summary>
        public static BaseScene CurrentScene
        {
            get { return SceneManagerImpl.Instance.CurrentScene; }
        }

        /// <summary>
        /// 現在ポップアップが表示されている数
        /// </summary>
        public static int PopupCount
        {
            get { return SceneManagerImpl.Instance.PopupCount; }
        }

        /// <summary>
        /// 現在のシーンが指定したタイプかどうか
        /// </summary>
        public static bool IsCurrentScene<T>()
        {
            // Compares exact types, so a scene whose class derives from T gives false.
            var current = SceneManagerImpl.Instance.CurrentScene;
            if (current == null)
            {
                return false;
            }

            return current.GetType() == typeof(T);
        }

        /// <summary>
        /// 前のシーンが指定したタイプかどうか
        /// </summary>
        public static bool IsPrevScene<T>()
        {
            // PrevSceneType is null before the first completed move and after a restart, and both
            // cases give false.
            var prev = SceneManagerImpl.Instance.PrevSceneType;
            if (prev == null) { return false; }
            return prev == typeof(T);
        }

        /// <summary>
        /// シーンを登録する
        /// </summary>
        /// <param name="scene">登録するシーン</param>
        public static void RegisterScene(BaseScene scene)
        {
            SceneManagerImpl.Instance.RegisterScene(scene);
        }

        /// <summary>
        /// 指定のシーンにシーン遷移を行う
        /// </summary>
        /// <param name="name">遷移対象のシーン</param>
        /// <param name="data">シーン間で受け渡すデータ</param>
        public static void MoveScene(SceneName name, Dictionary<string, object> data = null, bool showLoading = true)
        {
            // Throws when no scene is registered yet or a move is already running; showLoading
            // defaults to true, so the loading overlay is shown unless turned off.
            SceneManagerImpl.Instance.TryMoveScene(name, data, showLoading);
        }

        /// <summary>
        /// ポップアップの数を増やす
        /// </summary>
        public static void IncrementPopupCount()
        {
            SceneManagerImpl.Instance.IncrementPopupCount();
        }

        /// <summary>
        /// ポップアップの数を減らす
        /// </summary>
        public static void DecrementPopupCount()
        {
            SceneManagerImpl.Instance.DecrementPopupCount();
        }

        /// <summary>
        /// ゲームの再起動
        /// </summary>
        public static void RestartGame()
        {
            // Stops any running transition, resets all manager state and reloads the Opening
            // scene.
            SceneManagerImpl.Instance.RestartGame();
        }
    }
}
