using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// ガチャで排出されるカード (サムネイルVO) クラスです。
    /// </summary>
    public class GachaEmissionVO : GachaThumbnailVO
    {
	/// <summary> 排出の重み </summary>
        public int Weight { get; private set; }
        
        /// <summary>
        /// 引き当てカードがNEWか
        /// </summary>
        public bool IsNew { get; private set; }
	
        /// <summary>
	/// テーブルから取得したガチャ排出情報を初期化します。
	/// </summary>
	/// <param name="master"></param>
	public GachaEmissionVO(GachaEmissionMaster master) : base (master.ItemMId)
	{
	    // The weight is relative, and the share it stands for is worked out against the total in
	    // GachaRateVO.
	    this.Weight = master.Weight;
		IsNew = master.IsNew;
	}
    }
}
