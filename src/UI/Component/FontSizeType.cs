namespace Product.UI.Component
{
    /// <summary>
    /// 文字サイズ種別
    /// </summary>
    /// <remarks>
    /// The numbers are what story data gives (StorySerifCommand parses them), 0 being the
    /// ordinary size; EnumExtentions.ConvertToSize turns a value into a point size.
    /// </remarks>
    public enum FontSizeType
    {
        /// <summary>
        /// 標準
        /// </summary>
        Default = 0,
        /// <summary>
        /// 極小
        /// </summary>
        Tiny = 1,
        /// <summary>
        /// 小
        /// </summary>
        Small = 2,
        /// <summary>
        /// やや大
        /// </summary>
        LargeMedium = 3,
        /// <summary>
        /// 大
        /// </summary>
        Large = 4,
        /// <summary>
        /// 一覧の項目名
        /// </summary>
        Content_L = 5,
        /// <summary>
        /// 一覧の項目名（強調）
        /// </summary>
        Content_L_Large = 6,
    }
}
