namespace Product.View.Parts
{
    /// <summary>
    /// 育成画面のメインコンテンツ（強化・進化）
    /// </summary>
    /// <remarks>
    /// UnitStrengthenScreen hides the content of the current mode while the unit list is open and
    /// shows it again when the list closes.
    /// </remarks>
    public interface IUnitStrengthenMainContentParts
    {
        /// <summary>
        /// 表示状態の設定
        /// </summary>
        /// <param name="isActive">表示するならtrue</param>
        void SetActive(bool isActive);
    }
}
