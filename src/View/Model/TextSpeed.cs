namespace Product.View.Model
{
    /// <summary>
    /// セリフの表示速度（オプションに保存される値）
    /// </summary>
    /// <remarks>
    /// The stored option is the int value, and the option toggles are indexed by value minus one,
    /// so the values run 1 to 5 from slowest to fastest.
    /// </remarks>
    public enum TextSpeed
    {
        MoreSlowly = 1,
        Slowly = 2,
        Normal = 3,
        Quickly = 4,
        MoreQuickly = 5,
    }
}
