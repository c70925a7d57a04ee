namespace Product.UI.Component
{
    /// <summary>
    /// Only None = 0 means the same as in FontEffectType; casting between the two mixes unrelated
    /// effects.
    /// </summary>
    public enum EffectType
    {
        /// <summary>
        /// 効果が掛かっていません
        /// </summary>
        None = 0,
        
        /// <summary>
        /// 加算
        /// </summary>
        Additive = 1,
        
        /// <summary>
        /// 乗算
        /// </summary>
        Multiply = 2,
        
        /// <summary>
        /// 透過
        /// </summary>
        Through = 3,
    }    
}
