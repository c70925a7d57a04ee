using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Product
{
    /// <summary>
    /// ログ出力
    /// </summary>
    public static class MyLogger
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        [Conditional("DEBUG")]
        public static void Log(object message)
        {
            // カンマも含めてログを出力する場合にはformatを使うこと
            Debug.Log(message);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="context">コンテキスト</param>
        [Conditional("DEBUG")]
        public static void Log(object message, UnityEngine.Object context)
        {
            // カンマも含めてログを出力する場合にはformatを使うこと
            Debug.Log(message, context);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        [Conditional("DEBUG")]
        public static void LogWarning(object message)
        {
            // [Conditional("DEBUG")] removes the call and its argument evaluation from builds
            // without DEBUG.
            Debug.LogWarning(message);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="context">コンテキスト</param>
        [Conditional("DEBUG")]
        public static void LogWarning(object message, UnityEngine.Object context)
        {
            Debug.LogWarning(message, context);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        public static void LogError(object message)
        {
            // Errors and exceptions are not conditional and are logged in every build.
            Debug.LogError(message);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="context">コンテキスト</param>
        public static void LogError(object message, UnityEngine.Object context)
        {
            Debug.LogError(message, context);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        [Conditional("DEBUG")]
        public static void LogAssertion(object message)
        {
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="context">コンテキスト</param>
        [Conditional("DEBUG")]
        public static void LogAssertion(object message, UnityEngine.Object context)
        {
        }

        /// <summary>
        /// 用意された形式の例外ログ出力
        /// </summary>
        /// <param name="exception">例外</param>
        public static void LogException(Exception exception)
        {
            Debug.LogException(exception);
        }

        /// <summary>
        /// 用意された形式の例外ログ出力
        /// </summary>
        /// <param name="exception">例外</param>
        /// <param name="context">コンテキスト</param>
        public static void LogException(Exception exception, UnityEngine.Object context)
        {
            Debug.LogException(exception, context);
        }

        /// <summary>
        /// 用意された形式のアサート出力
        /// </summary>
        /// <param name="condition">条件</param>
        [Conditional("DEBUG")]
        public static void Assert(bool condition)
        {
        }

        /// <summary>
        /// 用意された形式のアサート出力
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="context">コンテキスト</param>
        [Conditional("DEBUG")]
        public static void Assert(bool condition, UnityEngine.Object context)
        {
        }

        /// <summary>
        /// 用意された形式のアサート出力
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="message">メッセージ</param>
        [Conditional("DEBUG")]
        public static void Assert(bool condition, object message)
        {
        }

        /// <summary>
        /// 用意された形式のアサート出力
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="message">メッセージ</param>
        /// <param name="context">コンテキスト</param>
        [Conditional("DEBUG")]
        public static void Assert(bool condition, object message, UnityEngine.Object context)
        {
        }
    }
}
