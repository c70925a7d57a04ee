/*
 * Holds a single handler. When Execute receives a string parameter, it parses it through
 * AnimationEventUtil and passes the resulting event info to that handler.
 */
using Product;
using System;
using UnityEngine;

namespace Product.UI.Effect
{
    /// <summary>
    /// Animationイベント用Detector
    /// </summary>
    public class AnimationEventDetector : MonoBehaviour
    {
        /// <summary>
        /// アニメーション中のイベント実行ハンドラ
        /// </summary>
        private Action<IAnimationEventInfo> onExecute;

        /// <summary>
        /// Animation中のイベント実行ハンドラを設定する
        /// </summary>
        public void SetExecuteHandler(Action<IAnimationEventInfo> onExecute)
        {
            // Only one handler is kept, and setting a new one replaces the previous one.
            this.onExecute = onExecute;
        }

        /// <summary>
        /// Animation中のイベント実行ハンドラを削除する
        /// </summary>
        public void RemoveExecuteHandler()
        {
            onExecute = null;
        }

        /// <summary>
        /// パラメータを解析してイベント実行ハンドラを呼び出す
        /// </summary>
        public void Execute(string param)
        {
            // The parameter is parsed before SafeInvoke runs, so an empty or unknown parameter
            // throws even when no handler is set.
            onExecute.SafeInvoke(AnimationEventUtil.ParseParameter(param));
        }
    }
}
