namespace Product.View.Parts
{
    /// <summary>
    /// ポップアップコンテンツの色
    /// </summary>
    /// <remarks>
    /// Picks the frame and title images (BuiltIn/frame_r, title_bg_r, and the _b ones for Blue).
    /// Red is 0, the default of PopupContentBase.Color.
    /// </remarks>
    public enum PopupContentColor
    {
        /// <summary>
        /// 赤（確認ダイアログ）
        /// </summary>
        Red = 0,
        /// <summary>
        /// 青（お知らせ、アラート）
        /// </summary>
        Blue = 1,
    }
}
