namespace Product.UI.Component
{
    /// <summary>
    /// UGUIでの効果タイプ
    /// </summary>
    public enum FontEffectType
    {
        /// <summary>
        /// 効果が掛かっていません
        /// </summary>
        None = 0,

        /// <summary>
        /// 縁取り
        /// </summary>
        Stroke = 1,

        /// <summary>
        /// 影付き
        /// </summary>
        Shadow = 2,
        
        /// <summary>
        /// グラデーション付き
        /// </summary>
        Gradient = 3
    }
}
