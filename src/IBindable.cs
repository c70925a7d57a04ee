using System;

namespace Product
{
    /// <summary>
    /// バインド機能のinterface
    /// </summary>
    public interface IBindable<T>
    {
        /// <summary>
        /// 値
        /// </summary>
        T Value { get; set; }

        /// <summary>
        /// Valueを変更した時のハンドラを登録する
        /// </summary>
        void AddHandler(Action<T> onUpdateCallback, bool callOnce);

        /// <summary>
        /// Valueを変更した時のハンドラを解除する
        /// </summary>
        void RemoveHandler(Action<T> onUpdateCallback);

        /// <summary>
        /// Valueを変更した時のハンドラを全て解除する
        /// </summary>
        void RemoveAllHandler();
    }
}
