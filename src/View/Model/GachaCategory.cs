namespace Product.View.Model
{
    /// <summary>
    /// ガチャ画面のタブ種別
    /// </summary>
    /// <remarks>
    /// The tab order on the screen is Money, Bookmark, Point; GachaModel maps each to a
    /// GachaDM.GachaType.
    /// </remarks>
    public enum GachaCategory
    {
        /// <summary>硬貨ガチャ</summary>
        Money,
        /// <summary>しおり（チケット）ガチャ</summary>
        Bookmark,
        /// <summary>ガチャポイントガチャ</summary>
        Point,
    }
}
