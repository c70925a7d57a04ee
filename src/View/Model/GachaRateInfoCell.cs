namespace Product.View.Model
{
    /// <summary>
    /// 排出率画面のリストの1行
    /// </summary>
    /// <remarks>
    /// The emission list mixes two kinds of rows in one array: a rarity row (GachaRateInfo)
    /// followed by the cards of that rarity (GachaEmissionInfo). The list tells them apart by
    /// their exact type.
    /// </remarks>
    public abstract class GachaRateInfoCell
    {
    }
}
