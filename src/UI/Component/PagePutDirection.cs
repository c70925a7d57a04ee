namespace Product.UI.Component
{
    /// <summary>
    /// ページを並べる向き
    /// </summary>
    public enum PagePutDirection
    {
        /// <summary>
        /// 左から右へ
        /// </summary>
        HorizontalLeftToRight,
        /// <summary>
        /// 右から左へ
        /// </summary>
        HorizontalRightToLeft,
        /// <summary>
        /// 上から下へ
        /// </summary>
        VerticalTopToBottom,
        /// <summary>
        /// 下から上へ
        /// </summary>
        VerticalBottomToTop,
    }
}
