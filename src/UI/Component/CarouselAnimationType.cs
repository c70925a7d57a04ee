/*
 * Three carousel transition modes, with None = 0 as the default.
 */
namespace Product.UI.Component
{
    /// <summary>
    ///カルーセルアニメーションタイプ
    /// </summary>
    public enum CarouselAnimationType
    {
        None = 0,
        Slide = 1,
        Fade = 2,
    }
}
