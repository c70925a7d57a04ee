namespace Product.View.Parts
{
    /// <summary>
    /// ポップアップコンテンツのボタンサイズ
    /// </summary>
    /// <remarks>
    /// The value is the button width in pixels; PopupContentBaseParts casts it straight to the
    /// width. Two Normal buttons, or one Middle and one Normal, fit in the 480 pixel content area of
    /// a standard 544 pixel popup.
    /// </remarks>
    public enum PopupContentButtonSize
    {
        /// <summary>
        /// 通常
        /// </summary>
        Normal = 200,
        /// <summary>
        /// 中（長めの文言用）
        /// </summary>
        Middle = 280,
    }
}
