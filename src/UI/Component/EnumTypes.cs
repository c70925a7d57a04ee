namespace Product.UI.Component
{
    /// <summary>
    /// Cellの揃え位置
    /// </summary>
    public enum CellAlignment
    {
        /// <summary>
        /// Same 0–2 numbering as CellOrigin, so a cast maps the two ends and the middle onto each
        /// other.
        /// </summary>
        TopOrLeft      = 0,
        Midle          = 1,
        BottomOrRight  = 2
    }

    /// <summary>
    /// Cellの配置基準位置
    /// </summary>
    public enum CellOrigin
    {
        /// <summary>
        /// 左上
        /// </summary>
        TopOrLeft = 0,
        /// <summary>
        /// 中央
        /// </summary>
        Center = 1,
        /// <summary>
        /// 下右
        /// </summary>
        BottomOrRight = 2
    }    
}
