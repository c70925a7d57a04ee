namespace Product.View
{
    /// <summary>
    /// 画面階層
    /// </summary>
    /// <remarks>
    /// Each value names one parent object that ScreenManager keeps for the whole run. The roots are
    /// ordered back to front as listed, so an error popup is drawn over the loading overlay, which
    /// is drawn over ordinary popups.
    /// </remarks>
    public enum ScreenRoot
    {
        /// <summary>
        /// 計測用（表示前にレイアウトを計算させるための置き場）
        /// </summary>
        Prewarm,
        /// <summary>
        /// 背景
        /// </summary>
        Background,
        /// <summary>
        /// 画面（スクリーン）
        /// </summary>
        Content,
        /// <summary>
        /// 画面の上に重ねる表示（クエストのHUDなど）
        /// </summary>
        Hud,
        /// <summary>
        /// ヘッダー
        /// </summary>
        Header,
        /// <summary>
        /// フッター
        /// </summary>
        Footer,
        /// <summary>
        /// ポップアップ
        /// </summary>
        Popup,
        /// <summary>
        /// エフェクト（ローディング、タップエフェクトなど）
        /// </summary>
        Effect,
        /// <summary>
        /// エラーポップアップ
        /// </summary>
        Error,
    }
}
