/*
 * Keeps the active UI locks as a list of timed entries on a hidden, scene-persistent singleton
 * component. Lock adds an entry only when no entry exists for the same group, while LockForce adds
 * one unconditionally. Update counts each entry's time down every frame, invoking its unlock
 * callback and removing it when the time runs out. Unlock and UnlockAll release entries early and
 * also invoke their callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Product.UI.Exclusive
{
    /// <summary>
    /// 排他の状態を管理するクラス
    /// </summary>
    [AddComponentMenu("")]
    public class ExclusiveWorker : MonoBehaviour
    {
        /// <summary>
        /// ロック情報のクラス
        /// </summary>
        class LockInfo
        {
            /// <summary>
            /// ロック時間
            /// </summary>
            public float LockTime;

            /// <summary>
            /// ロック対象の情報
            /// </summary>
            public ExclusiveInfo Target;

            /// <summary>
            /// アンロック時に呼ばれるコールバック
            /// </summary>
            public UnityAction UnlockCallback;

            /// <summary>
            /// A lock time of exactly zero means the entry never expires on its own and stays until
            /// Unlock or UnlockAll removes it.
            /// </summary>
            public bool IeEternal = false;

            public LockInfo(float lockTime, ExclusiveInfo target, UnityAction unlockCallback)
            {
                this.LockTime = lockTime;
                this.Target = target;
                this.UnlockCallback = unlockCallback;
                this.IeEternal = lockTime == 0;
            }

            /// <summary>
            /// 指定した時間分減らしてロックが終わったかどうかを取得
            /// </summary>
            /// <param name="deltaTime">経過時間</param>
            /// <returns>true: 終了 / false: 継続</returns>
            public bool DecreaseTime(float deltaTime)
            {
                if (this.IeEternal)
                {
                    return false;
                }

                // Example: with LockTime 0.1 and a steady deltaTime of 0.016, six frames leave
                // 0.004 and the seventh reaches -0.012, so the lock ends on the seventh frame.
                if (this.LockTime > 0.0f)
                {
                    this.LockTime -= deltaTime;
                }

                // A non-eternal entry that already has a negative time reports done on its first
                // check.
                return (this.LockTime <= 0.0f);
            }
        }

        /// <summary>
        /// ロック対象一覧
        /// </summary>
        List<LockInfo> lockInfos = new List<LockInfo>();

        /// <summary>
        /// シングルトンインスタンス格納用
        /// </summary>
        private static ExclusiveWorker instance;

        /// <summary>
        /// シングルトンインスタンスを取得する
        /// </summary>
        public static ExclusiveWorker Instance
        {
            get
            {
                // Created lazily on first access, hidden from the hierarchy and kept across scene
                // loads, so all callers share one list.
                if (instance == null)
                {
                    // なければ新しいGameObjectにAddComponent
                    GameObject gameObject = new GameObject("ExclusiveWorker");
                    gameObject.hideFlags |= HideFlags.HideInHierarchy;
                    instance = gameObject.AddComponent<ExclusiveWorker>();
                    // シーン切り替え時に削除されないように設定
                    DontDestroyOnLoad(gameObject);
                }

                return instance;
            }
        }

        /// <summary>
        /// (unityEventFunction)
        /// 毎フレームの更新処理
        /// </summary>
        void Update()
        {
            float deltaTime = Time.deltaTime;

            // Walking backwards lets RemoveAt drop an entry without skipping the next one.
            for (int i = this.lockInfos.Count - 1; 0 <= i; i--)
            {
                LockInfo lockInfo = this.lockInfos[i];

                if (lockInfo.DecreaseTime(deltaTime))
                {
                    // The callback runs before removal, so the group still counts as locked while
                    // the callback runs.
                    lockInfo.UnlockCallback.SafeInvoke();
                    this.lockInfos.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// ロック処理
        /// </summary>
        /// <param name="target">排他情報</param>
        /// <param name="unlockCallback">アンロック時に呼ばれるコールバック</param>
        /// <returns>true: ロック成功 / false: ロック失敗</returns>
        public bool Lock(ExclusiveInfo target, UnityAction unlockCallback)
        {
            // 同一グループのものをロック済みならロック失敗
            if (IsLock(target.TargetGroup)) return false;

            // Reached only when no entry shares the group, even one for a different target. The
            // entry copies LockTime at this moment, so later changes to the ExclusiveInfo do not
            // affect it.
            this.lockInfos.Add(new LockInfo(target.LockTime, target, unlockCallback));

            return true;
        }

        /// <summary>
        /// 強制ロック
        /// </summary>
        /// <param name="target">排他情報</param>
        /// <param name="unlockCallback">アンロック時に呼ばれるコールバック</param>
        public void LockForce(ExclusiveInfo target, UnityAction unlockCallback)
        {
            // Skips the group check, so this can add another entry to a group that is already
            // held.
            this.lockInfos.Add(new LockInfo(target.LockTime, target, unlockCallback));
        }

        /// <summary>
        /// 引数の情報と同じ情報を持つロックを解除する
        /// </summary>
        public bool Unlock(ExclusiveInfo target)
        {
            for (int i = 0; i < lockInfos.Count; i++)
            {
                // Matching uses ExclusiveInfo.Equals, so a value-equal info counts. Only the first
                // match is removed, even if LockForce added duplicates.
                if (lockInfos[i].Target.Equals(target))
                {
                    lockInfos[i].UnlockCallback.SafeInvoke();
                    this.lockInfos.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 全てのアンロック
        /// </summary>
        public void UnlockAll()
        {
            // Each entry's callback fires before removal. Decrementing i after RemoveAt keeps the
            // index at zero, so the list is emptied front to back.
            for (int i = 0; i < lockInfos.Count; i++)
            {
                if (lockInfos[i].UnlockCallback != null)
                {
                    lockInfos[i].UnlockCallback.Invoke();
                }

                this.lockInfos.RemoveAt(i);
                i--;
            }
        }

        /// <summary>
        /// 指定したグループがロック済みかどうか
        /// </summary>
        private bool IsLock(ExclusiveGroup targetGroup)
        {
            // A linear scan over all entries that returns true if any entry, including a forced
            // one, holds the group.
            for (int i = 0; i < lockInfos.Count; i++)
            {
                if (lockInfos[i].Target.TargetGroup == targetGroup)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
