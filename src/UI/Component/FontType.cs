namespace Product.UI.Component
{
    /// <summary>
    /// フォント種別
    /// </summary>
    /// <remarks>
    /// BasicText uses the engine's built-in font for Default and the game's own font
    /// (font|FOT-SEURATPRO-B) for every other value.
    /// </remarks>
    public enum FontType
    {
        /// <summary>
        /// 端末標準のフォント
        /// </summary>
        Default = 0,
        /// <summary>
        /// ゲーム標準のカスタムフォント
        /// </summary>
        CustomDefault = 1,
        /// <summary>
        /// 丸ゴシック太字（ポップアップの文言）
        /// </summary>
        RoundedMplus1cBold = 2,
    }
}
