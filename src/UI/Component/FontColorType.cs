namespace Product.UI.Component
{
    /// <summary>
    /// White is 0, so an unset colour reads as white. The values 0–9 have no gaps; adding new
    /// colours at the end keeps every existing number's colour.
    /// </summary>
    public enum FontColorType
    {
        /// <summary>
        /// 白
        /// </summary>
        White = 0,
        /// <summary>
        /// 黒
        /// </summary>
        Black = 1,
        /// <summary>
        /// ディープ
        /// </summary>
        DeepBlack = 2,
        /// <summary>
        /// 赤
        /// </summary>
        Red = 3,
        /// <summary>
        /// グレー
        /// </summary>
        Gray = 4,
        /// <summary>
        /// オレンジ
        /// </summary>
        Orange = 5,
        /// <summary>
        /// 緑
        /// </summary>
        Green = 6,
        /// <summary>
        /// スカイブルー
        /// </summary>
        Skyblue = 7,
        /// <summary>
        /// 青
        /// </summary>
        Blue = 8,
        /// <summary>
        /// ピンク
        /// </summary>
        Pink = 9
    }
}
