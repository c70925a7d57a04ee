namespace Product.View.Model
{
    /// <summary>
    /// 画面フラッシュの色（マスタの値）。XはAからBへ色が移ることを表す。
    /// </summary>
    public enum StoryScreenFlashColor
    {
        /// <summary>黒</summary>
        Black = 1,
        /// <summary>白</summary>
        White = 2,
        /// <summary>黒から白</summary>
        BlackXWhite = 3,
        /// <summary>白から黒</summary>
        WhiteXBlack = 4,
    }
}
