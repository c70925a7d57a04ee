namespace Product.DM.Private
{
    /// <summary>
    /// リソースの同期ロード
    /// </summary>
    public interface ISyncABLoader<T>
    {
        /// <summary>
        /// ロード対象のターゲット取得
        /// </summary>
        T Target { get; }

        /// <summary>
        /// ロード開始
        /// </summary>
        ISyncABLoader<T> Load();
    }
}
