/*
 * Base for an effect that wraps a GameObject, which is either supplied directly or loaded on
 * demand from an asset path and cache key through ResourceManager. Subclasses implement Play, Stop
 * and Pause and call Populate to create and parent the object. Update then watches IsEnd, and once
 * the effect has ended it optionally disposes it and fires the one-shot end callback. Dispose
 * returns the object to the recycle pool only when this class loaded it, and it clears the
 * reference so later Update calls do nothing.
 */
using System;
using UnityEngine;

namespace Product.UI.Effect 
{
    /// <summary>
    /// エフェクトの基底
    /// </summary>
    public abstract class EffectBase : IDisposable
    {
        /// <summary>
        /// ターゲットゲームオブジェクト
        /// </summary>
        protected GameObject target;

        /// <summary>
        /// エフェクトのパス
        /// </summary>
        protected string path;
        /// <summary>
        /// Cache key passed along with the path to ResourceManager.GetSync when the object is
        /// loaded.
        /// </summary>
        protected ResourceCacheKey key;


        /// <summary>
        /// Set only when Populate loads the object, so Dispose never recycles a GameObject supplied
        /// by the caller.
        /// </summary>
        private bool isNeedReturnObject;

        /// <summary>
        /// 再生
        /// </summary>
        public abstract void Play();

        /// <summary>
        /// 停止
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// 一時停止
        /// </summary>
        public abstract void Pause();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">Effectのアセットパス</param>
        /// <param name="animationGroup">Animationグループ</param>
        /// <param name="isAutoDisposeOnEnd">
        /// アニメーションを終了時に削除するか</param>
        public EffectBase(string path, ResourceCacheKey key, int animationGroup, bool isAutoDisposeOnEnd)
            : this(animationGroup, isAutoDisposeOnEnd)
        {
            // The path and key are only stored here, and nothing is loaded until Populate runs.
            this.path = path;
            this.key = key;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">Effectのアセットパス</param>
        public EffectBase(string path, ResourceCacheKey key) : this(1, false)
        {
            // This overload defaults to animation group 1 with auto-dispose off.
            this.path = path;
            this.key = key;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="target">ターゲットとなるGameObject</param>
        /// <param name="animationGroup">Animationグループ</param>
        /// <param name="isAutoDisposeOnEnd">
        /// アニメーションを終了時に削除するか</param>
        public EffectBase(
            GameObject target, int animationGroup, bool isAutoDisposeOnEnd) 
            : this(animationGroup, isAutoDisposeOnEnd)
        {
            // A target supplied here is never returned to the recycle pool by Dispose.
            this.target = target;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="target">ターゲットとなるGameObject</param>
        public EffectBase(GameObject target) : this(1, false)
        {
            this.target = target;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="animationGroup">Animationグループ</param>
        /// <param name="isAutoDisposeOnEnd">
        /// アニメーションを終了時に削除するか</param>
        private EffectBase(int animationGroup, bool isAutoDisposeOnEnd)
        {
            AnimationGroup = animationGroup;
            IsAutoDisposeOnEnd = isAutoDisposeOnEnd;
            // IsEnd starts as true, so the first Update after a target exists treats the effect as
            // ended unless a subclass sets IsEnd to false first.
            IsEnd = true;
        }

        /// <summary>
        /// ターゲットとなるGameObject
        /// </summary>
        public GameObject Target
        {
            get { return target; }
        }

        /// <summary>
        /// アニメーショ終了時にコールされるコールバック
        /// </summary>
        public Action OnceEndCallback
        {
            // Cleared after it fires in Update, so each assigned callback runs at most once.
            get;
            set;
        }

        /// <summary>
        /// アニメーショングループID
        /// </summary>
        public int AnimationGroup
        {
            get;
            protected set;
        }

        /// <summary>
        /// アニメーションが終了しているか
        /// </summary>
        public bool IsEnd
        {
            get;
            protected set;
        }

        /// <summary>
        /// アニメーション終了後に自動的に削除を行うか
        /// </summary>
        public bool IsAutoDisposeOnEnd
        {
            get;
            set;
        }

        /// <summary>
        /// クラスの持数のオブジェクトが生成されていないか
        /// </summary>
        protected bool needPopulate
        {
            // True while no GameObject is held, both before Populate and after Dispose.
            get { return target == null; }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public virtual void Update()
        {
            // Without a target there is nothing to watch, so ended-state handling waits until an
            // object exists.
            if (needPopulate)
            {
                return;
            }
            
            if (IsEnd)
            {
                if (IsAutoDisposeOnEnd)
                {
                    // Dispose runs before the callback, so when auto-dispose is on the callback
                    // sees Target as null.
                    Dispose();
                }
                OnceEndCallback.SafeInvoke();
                OnceEndCallback = null;
            }
        }

        /// <summary>
        /// アニメーショングループIDを更新する
        /// </summary>
        public void UpdateGroupId(int animationGroup)
        {
            AnimationGroup = animationGroup;
        }

        /// <summary>
        /// トランスフォームの再設定
        /// </summary>
        public void TransformSetting(
            Vector3? localPos, Vector3? localScale = null, Quaternion? localRotate = null)
        {
            // Each null argument resets its component: position to zero, scale to one and rotation
            // to identity. Passing all nulls fully resets the local transform.
            target.transform.localPosition = localPos.HasValue ?
                localPos.Value : Vector3.zero;
            target.transform.localScale = localScale.HasValue ?
                localScale.Value : Vector3.one;
            target.transform.localRotation = localRotate.HasValue ?
                localRotate.Value : Quaternion.identity; 
        }

        public virtual void Dispose()
        {
            // Only objects loaded by Populate go back to the pool, and the reference is cleared
            // either way.
            if (target != null && isNeedReturnObject)
            {
                ResourceManager.ReturnRecyclePool(target);
            }
            target = null;
        }

        /// <summary>
        /// 指定された親の直下にオブジェクトを生成する
        /// </summary>
        /// <param name="parent">生成する親の場所</param>
        protected void Populate(Transform parent)
        {
            if (needPopulate)
            {
                // Loads synchronously from path and key, and only when no target is held yet.
                target = ResourceManager.GetSync<GameObject>(path, key);
                isNeedReturnObject = true;
            }

            // Reparenting resets the local transform, so a moved object lands at the parent's
            // origin with unit scale. If it is already under that parent, its current transform is
            // kept.
            if (target.transform.parent != parent)
            {
                target.transform.SetParent(parent);
                TransformSetting(null, null, null);
            }
        }
    }
}
