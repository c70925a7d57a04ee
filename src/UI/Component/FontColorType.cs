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
        Pink = 9,
        /// <summary>
        /// 薄い黄色
        /// </summary>
        LightYellow = 10,
        /// <summary>
        /// 薄い青
        /// </summary>
        LightBlue = 11,
        /// <summary>
        /// リスト用の黄色
        /// </summary>
        ListYellow = 12,
        /// <summary>
        /// リスト用のグレー
        /// </summary>
        ListGray = 13,
        /// <summary>
        /// 標準の文字色
        /// </summary>
        DefaultFont = 14,
        /// <summary>
        /// 通常(ボタンなどの標準の文字色)
        /// </summary>
        Normal = 15,
        Body = 16,
        Primary = 17,
        Error = 18,
        SkillEvolutionYellow = 19
    }
}
