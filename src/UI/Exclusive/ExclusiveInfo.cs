/*
 * Describes one exclusive-lock request for UI: a target group, a target hash, a lock duration and
 * a handler to raise on unlock. Lock, LockForce and Unlock forward to the ExclusiveWorker
 * singleton and keep a local isLock flag. The worker clears that flag by calling UnlockCallback
 * when the lock times out or is released. Equality and hashing use the hash, duration and group,
 * so the worker matches locks by value rather than by instance.
 */
using System;
using UnityEngine;

namespace Product.UI.Exclusive
{
    /// <summary>
    /// UIの排他制御を行うための情報クラス
    /// </summary>
    [Serializable]
    public class ExclusiveInfo
    {
        /// <summary>
        /// 排他のターゲットとなるグループ
        /// </summary>
        [SerializeField] private ExclusiveGroup targetGroup;

        /// <summary>
        /// ターゲットを特定するハッシュ値
        /// </summary>
        [SerializeField] private int targetHash = -1;

        /// <summary>
        /// ロック時間
        /// </summary>
        [SerializeField]
        private float lockTime = 0.1f;

        /// <summary>
        /// アンロック時に呼ぶハンドラ
        /// </summary>
        [SerializeField]
        private ExclusionUnlockEvent unlockHandler = new ExclusionUnlockEvent();

        /// <summary>
        /// UIがロックされているか
        /// </summary>
        private bool isLock;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExclusiveInfo() : base() { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="target"></param>
        public ExclusiveInfo(UnityEngine.Object target) : this()
        {
            // The object's hash code becomes the key that identifies this target in Equals and
            // GetHashCode.
            this.targetHash = target.GetHashCode();
        }

        /// <summary>
        /// ターゲットグループ
        /// </summary>
        public ExclusiveGroup TargetGroup
        {
            get { return this.targetGroup; }
            set { this.targetGroup = value; }
        }

        /// <summary>
        /// ロック時間
        /// </summary>
        public float LockTime
        {
            get { return this.lockTime; }
            // Negative values are clamped to 0, which the worker treats as a lock with no timeout
            // that lasts until it is unlocked.
            set { this.lockTime = Mathf.Clamp(value, 0f, float.MaxValue); }
        }

        /// <summary>
        /// ターゲットのハッシュ値
        /// </summary>
        public int TargetHash
        {
            get { return this.targetHash; }
            set { this.targetHash = value; }
        }

        public ExclusionUnlockEvent UnlockHandler
        {
            get { return unlockHandler; }
        }

        /// <summary>
        /// 指定した時間固定（lockTimeで指定した時間）でロックを行う
        /// </summary>
        /// <returns>true: ロック成功 / false: ロック失敗</returns>
        public bool Lock()
        {
            if (this.isLock) return false;
            // The worker refuses when the group is already locked. The flag records the result, so
            // a second Lock on this instance fails without asking the worker.
            return this.isLock = ExclusiveWorker.Instance.Lock(this, UnlockCallback);
        }

        /// <summary>
        /// 強制ロック
        /// </summary>
        public void LockForce()
        {
            if (this.isLock) return;
            // Adds the lock even when its group is already held, so several locks can coexist in
            // one group.
            ExclusiveWorker.Instance.LockForce(this, UnlockCallback);
            this.isLock = true;
        }

        /// <summary>
        /// アンロック
        /// </summary>
        public bool Unlock()
        {
            if (this.isLock == false)
            {
                return false;
            }
            // isLock is not cleared here. The worker invokes UnlockCallback while removing the
            // lock, and that clears it. Returns false if the worker holds no lock equal to this
            // one.
            return ExclusiveWorker.Instance.Unlock(this);
        }

        /// <summary>
        /// 一致判定
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            ExclusiveInfo other = obj as ExclusiveInfo;
            if (other == null) return false;

            // Example: two instances with the same hash, a LockTime of 0.1 and the same group are
            // equal, so the worker treats their locks as interchangeable when unlocking.
            return (this.TargetHash == other.TargetHash &&
                    this.LockTime == other.LockTime &&
                    this.TargetGroup == other.TargetGroup);
        }

        /// <summary>
        /// ハッシュコード取得
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of the same three values that Equals compares, so equal instances produce the
            // same hash.
            return (this.TargetHash ^ LockTime.GetHashCode() ^ TargetGroup.GetHashCode());
        }

        /// <summary>
        /// アンロックコールバック
        /// </summary>
        void UnlockCallback()
        {
            // Called by the worker on timeout or release. It clears the flag and then raises the
            // handler configured in the Inspector.
            this.isLock = false;
            UnlockHandler.SafeInvoke();
        }
    }
}
