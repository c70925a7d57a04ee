namespace Product.View.Parts
{
    /// <summary>
    /// ポップアップコンテンツのボタン種別
    /// </summary>
    public enum PopupContentButton
    {
        /// <summary>
        /// ボタンなし。0なので、初期化しただけの配列は全てボタンなしになる
        /// </summary>
        None = 0,
        /// <summary>
        /// 肯定（OKなど）。赤いボタンに白い文字
        /// </summary>
        Positive = 1,
        /// <summary>
        /// 否定（キャンセルなど）。ピンクのボタンに赤い文字
        /// </summary>
        Negative = 2,
    }
}
