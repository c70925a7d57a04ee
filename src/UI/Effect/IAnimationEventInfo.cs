namespace Product.UI.Effect
{
    /// <summary>
    /// Animationイベントの情報
    /// AnimationEventUtil.ParseParameter がパラメータから作る。
    /// </summary>
    public interface IAnimationEventInfo
    {
        /// <summary>
        /// イベントタイプ
        /// </summary>
        AnimationEventType EventType { get; }
    }
}
