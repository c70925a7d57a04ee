namespace Product.View.Model
{
    /// <summary>
    /// 画面揺れの対象（マスタの値）
    /// </summary>
    public enum StoryScreenShakeTarget
    {
        /// <summary>セリフの文字だけ</summary>
        Serif = 1,
        /// <summary>表示中のキャラクターとセリフ枠</summary>
        All = 2,
    }
}
