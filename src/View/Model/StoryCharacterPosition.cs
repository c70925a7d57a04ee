namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのキャラクター立ち位置（マスタの値、左から右の順）
    /// </summary>
    /// <remarks>
    /// The *Out positions lie off screen and serve as start and end points of slides.
    /// </remarks>
    public enum StoryCharacterPosition
    {
        LeftOut = 1,
        LeftHalfOut = 2,
        Left = 3,
        Center = 4,
        Right = 5,
        RightHalfOut = 6,
        RightOut = 7,
    }
}
