/*
 * Catches a single tap and runs a callback. Initialize stores the callback and creates an
 * ExclusiveInfo for the target group, or unlocks the existing one when the object is reused while
 * still enabled. The first click that wins the lock runs the callback, drops it, and returns the
 * object to the recycle pool. OnDisable discards the ExclusiveInfo, so the next Initialize builds
 * a new one.
 */
using System;
using Product.UI.Exclusive;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Product.View.Parts
{   
    /// <summary>クリック判定を最初の1回だけ行うパーツ</summary>
    public class InterceptOnceParts : MonoBehaviour, IPointerClickHandler
    {
        private Action onClick;

        private ExclusiveInfo exclusiveInfo;

        /// <summary>ロックしてタップで実行するコールバックとコールバック実行のブロック対象グループを初期化</summary>
        public void Initialize(Action onClick, ExclusiveGroup targetGroup)
        {
            this.onClick = onClick;
            // A reused object keeps its ExclusiveInfo, which is unlocked so the next tap can take
            // the lock again.
            if (exclusiveInfo != null)
            {
                exclusiveInfo.Unlock();
            }
            else
            {
                exclusiveInfo = new ExclusiveInfo(this) 
                { 
                    TargetGroup   = targetGroup
                };
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Nothing happens before Initialize, after OnDisable, or when Lock returns false.
            if (exclusiveInfo == null || !exclusiveInfo.Lock())
            {
                return;
            }
            
            onClick.SafeInvoke();

            // Initializeで複数回呼ばれた場合の事故対策
            onClick = null;

            // After the callback the object goes back to the pool, so it handles at most one tap
            // per Initialize.
            ResourceManager.ReturnRecyclePool(gameObject);
        }

        void OnDisable()
        {
            exclusiveInfo = null;
        }
    }
}
