namespace Product.UI.Exclusive
{
    /// <summary>
    /// 排他グループ
    /// </summary>
    /// <remarks>
    /// Locks in the same group exclude each other (ExclusiveWorker). _1 is 0, the value an
    /// ExclusiveInfo has when no group is set, so every button and input shares it by default and
    /// a lock on _1 holds back ordinary taps.
    /// </remarks>
    public enum ExclusiveGroup
    {
        /// <summary>
        /// 通常のUI操作
        /// </summary>
        _1 = 0,
        /// <summary>
        /// 通常の操作とは別に排他するもの（クエスト中の演出など）
        /// </summary>
        _2 = 1,
        /// <summary>
        /// 画面から抜けさせない処理中
        /// </summary>
        NOT_ESCAPE = 2,
        /// <summary>
        /// ポップアップ上の操作
        /// </summary>
        PopuPBase = 3,
    }
}
