/*
 * Base for every scene component: Awake registers the scene with the scene manager, which later
 * calls OnRegister with the transition data, polls IsReady, then calls OnActive, and calls
 * OnUnregister when the scene is replaced.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View
{
    /// <summary>
    /// シーンベースクラス
    /// </summary>
    [DisallowMultipleComponent]
    public abstract class BaseScene : MonoBehaviour
    {
        /// <summary>
        /// 準備が完了しているか
        /// </summary>
        public bool IsReady { get; protected set; }

        /// <summary>
        /// Subclasses set IsReady to false before calling this, so the flag is already false when
        /// the manager starts polling it.
        /// </summary>
        protected virtual void Awake()
        {
            SceneManager.RegisterScene(this);
        }

        /// <summary>
        /// 登録時処理
        /// </summary>
        /// <param name="data">遷移先のシーンに渡されたデータ</param>
        public abstract void OnRegister(Dictionary<string, object> data);

        /// <summary>
        /// 活性時処理
        /// </summary>
        public abstract void OnActive();

        /// <summary>
        /// 解除時処理
        /// </summary>
        public abstract void OnUnregister();

        /// <summary>
        /// シーン退場処理
        /// </summary>
        public void OnLeaveScene(System.Action moveSceneAction)
        {
            // When a screen is showing, that screen decides when moveSceneAction runs; with no
            // screen the move goes ahead at once.
            var currentScreen = ScreenManager.CurrentScreen;
            if (currentScreen != null)
            {
                currentScreen.OnLeaveScene(moveSceneAction);
            }
            else
            {
                moveSceneAction.SafeInvoke();
            }
        }
    }
}
