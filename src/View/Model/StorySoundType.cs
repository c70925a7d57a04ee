namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのサウンド種別
    /// </summary>
    public enum StorySoundType
    {
        /// <summary>BGM</summary>
        Bgm,
        /// <summary>効果音</summary>
        Se,
    }
}
