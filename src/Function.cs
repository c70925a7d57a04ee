/*
 * Serializable holders that name a method on a Unity object and call it as a typed Func, where the
 * last type parameter is the return type and the others are arguments. On the first Invoke, the
 * method is looked up by name among the public and non-public instance methods of the target's
 * runtime type, bound into a delegate and cached. Later calls reuse the cached delegate. A holder
 * with no target or an empty method name returns the default of the return type without
 * reflecting.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Product
{
    /// <summary>
    /// Func保持クラス
    /// </summary>
    [Serializable]
    public class Function<T0> : BaseFunction
    {
        /// <summary>
        /// バインディングフラグ
        /// </summary>
        private const BindingFlags MemberFlag = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;
        private Func<T0> func;

        /// <summary>
        /// Func
        /// </summary>
        public T0 Invoke()
        {
            if (!IsValid)
            {
                return default(T0);
            }

            if (func == null)
            {
                // Once cached, the delegate keeps the target and method it was built from, so
                // changing those fields later does not rebind it.
                func = Delegate.CreateDelegate(typeof(Func<T0>), target, target.GetType().GetMethod(method, MemberFlag)) as Func<T0>;
            }

            return func.SafeInvoke();
        }
    }

    /// <summary>
    /// Func保持クラス
    /// </summary>
    [Serializable]
    public class Function<T0, T1> : BaseFunction
    {
        /// <summary>
        /// バインディングフラグ
        /// </summary>
        private const BindingFlags MemberFlag = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;
        private Func<T0, T1> func;

        /// <summary>
        /// Func
        /// </summary>
        public T1 Invoke(T0 p0)
        {
            if (!IsValid)
            {
                return default(T1);
            }

            if (func == null)
            {
                // Binding happens once per instance. GetMethod matches on the name only, so the
                // method's parameter and return types must agree with the type arguments for the
                // delegate to be created.
                func = Delegate.CreateDelegate(typeof(Func<T0, T1>), target, target.GetType().GetMethod(method, MemberFlag)) as Func<T0, T1>;
            }

            return func.SafeInvoke(p0);
        }
    }

    /// <summary>
    /// Func保持クラス
    /// </summary>
    [Serializable]
    public class Function<T0, T1, T2> : BaseFunction
    {
        /// <summary>
        /// バインディングフラグ
        /// </summary>
        private const BindingFlags MemberFlag = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;
        private Func<T0, T1, T2> func;

        /// <summary>
        /// Func
        /// </summary>
        public T2 Invoke(T0 p0, T1 p1)
        {
            if (!IsValid)
            {
                return default(T2);
            }

            if (func == null)
            {
                func = Delegate.CreateDelegate(typeof(Func<T0, T1, T2>), target, target.GetType().GetMethod(method, MemberFlag)) as Func<T0, T1, T2>;
            }

            return func.SafeInvoke(p0, p1);
        }
    }

    /// <summary>
    /// Func保持クラス
    /// </summary>
    [Serializable]
    public class Function<T0, T1, T2, T3> : BaseFunction
    {
        /// <summary>
        /// バインディングフラグ
        /// </summary>
        private const BindingFlags MemberFlag = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;
        private Func<T0, T1, T2, T3> func;

        /// <summary>
        /// Func
        /// </summary>
        public T3 Invoke(T0 p0, T1 p1, T2 p2)
        {
            if (!IsValid)
            {
                return default(T3);
            }

            if (func == null)
            {
                func = Delegate.CreateDelegate(typeof(Func<T0, T1, T2, T3>), target, target.GetType().GetMethod(method, MemberFlag)) as Func<T0, T1, T2, T3>;
            }

            return func.SafeInvoke(p0, p1, p2);
        }
    }

    /// <summary>
    /// Function基底クラス
    /// </summary>
    public abstract class BaseFunction
    {
#pragma warning disable 1591
        public UnityEngine.Object target;
        public string method;
        public int index;
        public UnityEngine.Object[] targets = new UnityEngine.Object[0];
        public string[] candidates = new string[0];
#pragma warning restore 1591

        /// <summary>
        /// 使えるならtrueを返します
        /// </summary>
        public bool IsValid
        {
            get
            {
                // target is a UnityEngine.Object, so Unity's == operator also treats a destroyed
                // object as null here.
                return target != null && !string.IsNullOrEmpty(method);
            }
        }
    }
}
