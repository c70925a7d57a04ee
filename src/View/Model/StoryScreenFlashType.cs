namespace Product.View.Model
{
    /// <summary>
    /// 画面フラッシュの種類（マスタの値）
    /// </summary>
    public enum StoryScreenFlashType
    {
        /// <summary>ゆっくり色を掛けて戻す</summary>
        Calm = 1,
        /// <summary>一瞬光って戻す</summary>
        Flash = 2,
        /// <summary>光ってからゆっくり戻す</summary>
        FlashToCalm = 3,
        /// <summary>妖穴の演出（間を置いて光る）</summary>
        Yoketsu = 4,
    }
}
