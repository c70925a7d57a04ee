using System;
using UnityEngine.Events;

/// <summary>
/// コールバック呼び出しの拡張
/// </summary>
/// <remarks>
/// SafeInvoke calls a delegate or event only when it is set, so optional callbacks can be passed
/// as null. The Func forms give the result type's default value when the delegate is null.
/// </remarks>
public static class ActionExtensions
{
    /// <summary>
    /// nullでなければ呼び出す
    /// </summary>
    public static void SafeInvoke(this Action self)
    {
        if (self != null)
        {
            self();
        }
    }

    /// <summary>
    /// nullでなければ呼び出す
    /// </summary>
    public static void SafeInvoke<T>(this Action<T> self, T arg)
    {
        if (self != null)
        {
            self(arg);
        }
    }

    /// <summary>
    /// nullでなければ呼び出す
    /// </summary>
    public static void SafeInvoke<T1, T2>(this Action<T1, T2> self, T1 arg1, T2 arg2)
    {
        if (self != null)
        {
            self(arg1, arg2);
        }
    }

    /// <summary>
    /// nullでなければ呼び出す
    /// </summary>
    public static void SafeInvoke<T1, T2, T3>(this Action<T1, T2, T3> self, T1 arg1, T2 arg2, T3 arg3)
    {
        if (self != null)
        {
            self(arg1, arg2, arg3);
        }
    }

    /// <summary>
    /// nullでなければ呼び出して結果を返す。nullなら既定値
    /// </summary>
    public static TResult SafeInvoke<TResult>(this Func<TResult> self)
    {
        return self != null ? self() : default(TResult);
    }

    /// <summary>
    /// nullでなければ呼び出して結果を返す。nullなら既定値
    /// </summary>
    public static TResult SafeInvoke<T, TResult>(this Func<T, TResult> self, T arg)
    {
        return self != null ? self(arg) : default(TResult);
    }

    /// <summary>
    /// nullでなければ呼び出して結果を返す。nullなら既定値
    /// </summary>
    public static TResult SafeInvoke<T1, T2, TResult>(this Func<T1, T2, TResult> self, T1 arg1, T2 arg2)
    {
        return self != null ? self(arg1, arg2) : default(TResult);
    }

    /// <summary>
    /// nullでなければ呼び出して結果を返す。nullなら既定値
    /// </summary>
    public static TResult SafeInvoke<T1, T2, T3, TResult>(this Func<T1, T2, T3, TResult> self, T1 arg1, T2 arg2, T3 arg3)
    {
        return self != null ? self(arg1, arg2, arg3) : default(TResult);
    }

    /// <summary>
    /// nullでなければ呼び出す
    /// </summary>
    public static void SafeInvoke(this UnityAction self)
    {
        if (self != null)
        {
            self();
        }
    }

    /// <summary>
    /// nullでなければ呼び出す
    /// </summary>
    public static void SafeInvoke<T>(this UnityAction<T> self, T arg)
    {
        if (self != null)
        {
            self(arg);
        }
    }

    /// <summary>
    /// nullでなければイベントを発行する
    /// </summary>
    public static void SafeInvoke(this UnityEvent self)
    {
        if (self != null)
        {
            self.Invoke();
        }
    }

    /// <summary>
    /// nullでなければイベントを発行する
    /// </summary>
    public static void SafeInvoke<T>(this UnityEvent<T> self, T arg)
    {
        if (self != null)
        {
            self.Invoke(arg);
        }
    }
}
