/*
 * Wraps a gacha draw response: the points gained, each acquired entry converted to a
 * GachaAcquiredVO, and whether any result was sent to the present box.
 */
using Product.DM.Private;
using System.Linq;

namespace Product.DM
{
    /// <summary>
    /// ガチャ引いた後に排出されるカード情報クラスです
    /// </summary>
    public class GachaExecuteVO
    {
	/// <summary> 獲得エニシポイント </summary>
        public int GainedEnishiPoint { get; private set; }
        
        /// <summary>
	/// 排出カードのリスト
	/// </summary>
        public GachaAcquiredVO[] Acquired { get; private set; }
        
        /// <summary>
        /// プレゼントボックスでの保管の有無
        /// </summary>
        public bool ExistMoveToPresentBox { get; private set; }
        
        /// <summary>
        /// ガチャ引いた後のレスポンスから排出カード情報を生成します。
        /// </summary>
        /// <param name="res"></param>
        public GachaExecuteVO(GachaExecuteResponse res)
        {
            this.GainedEnishiPoint = res.GainedEnishiPoint;
            // ToArray converts every acquired entry once, at construction, so Acquired is a fixed
            // array rather than a query that runs again on each read.
            this.Acquired = res.Acquired.Select(data => new GachaAcquiredVO(data)).ToArray();
            this.ExistMoveToPresentBox = res.ExistMoveToPresentBox;
        }
    }
}
