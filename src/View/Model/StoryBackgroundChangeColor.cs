namespace Product.View.Model
{
    /// <summary>
    /// 背景切り替え時に挟む色（マスタの値）
    /// </summary>
    public enum StoryBackgroundChangeColor
    {
        /// <summary>色を挟まずに切り替える</summary>
        None = 0,
        /// <summary>黒を挟む</summary>
        Black = 1,
        /// <summary>白を挟む</summary>
        White = 2,
    }
}
