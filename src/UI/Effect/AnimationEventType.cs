namespace Product.UI.Effect
{
    /// <summary>
    /// Animationイベントの種類
    /// </summary>
    public enum AnimationEventType
    {
        /// <summary>
        /// SE再生 (パラメータ "se,SEのアセットパス")
        /// </summary>
        Se,
    }
}
