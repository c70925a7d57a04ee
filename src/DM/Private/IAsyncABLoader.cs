using System;

namespace Product.DM.Private
{
    /// <summary>
    /// リソースの非同期ロード
    /// </summary>
    public interface IAsyncABLoader<T>
    {
        /// <summary>
        /// ロード対象のターゲット取得
        /// </summary>
        T Target { get; }

        /// <summary>
        /// ロード開始
        /// </summary>
        /// <param name="onLoad">ロード終了時の処理</param>
        /// <param name="onFail">ロード失敗時の処理</param>
        IAsyncABLoader<T> Load(Action onLoad, Action<LoadErrorStatus, string> onFail);
    }
}
