/*
 * Exposes one gacha master row through read-only properties and adds two live checks: how much of
 * the required resource the user holds, and whether the gacha is open now. Both checks read user
 * data or the clock on every access, so they reflect the moment of the read rather than the moment
 * of construction.
 */
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// ガチャVOクラスです。
    /// </summary>
    public class GachaVO
    {
        /// <summary>
        /// ガチャマスタ
        /// </summary>
        private GachaMaster master;

        /// <summary>
        /// ガチャのID
        /// </summary>
        public int Id { get { return master.Id; } }
        
        /// <summary>
        /// ガチャの名前
        /// </summary>
        public string Name { get { return master.Name; } }
        
        /// <summary>
        /// ガチャの説明
        /// </summary>
        public string Description { get { return master.Description; } }
        
        /// <summary>
        /// ガチャの画像アセットパス
        /// </summary>
        public string AssetPath { get { return master.AssetPath; } }
        
        /// <summary>
        /// 消費リソースの種別(硬貨/ガチャポイント/ブックマーク)
        /// </summary>
        public ResourceType ResourceType { get { return master.ResourceType; } }
        
        /// <summary>
        /// 消費リソース量
        /// </summary>
        public int ResourceAmount { get { return master.ResourceAmount; } }
        
        /// <summary>
        /// 所持しているリソース量
        /// </summary>
        public int HasAmount      
        {
            get
            {   
                // Money and gacha points come from user totals. Every bookmark type is looked up
                // as a gacha ticket by this gacha's id rather than by bookmark kind, and a missing
                // ticket counts as zero.
                switch (ResourceType)
                {
                case ResourceType.Money:
                    return UserDM.Money;
                case ResourceType.GachaPoint:
                    return UserDM.GachaPoint;
                case ResourceType.CopperBookmark:
                case ResourceType.SilverBookmark:
                case ResourceType.GoldBookmark:
                case ResourceType.RainbowBookmark:
                case ResourceType.Event1Bookmark:
                case ResourceType.Event2Bookmark:
                case ResourceType.Event3Bookmark:
                    var ticket = ItemDM.GetGachaTicket(this.Id);
                    return ticket == null ? 0 : ticket.Amount;
                default:
                    // Any resource type without a case here throws, so adding a ResourceType also
                    // needs a case in this switch.
                    throw new System.NotImplementedException(string.Format("{0} is not implements.", ResourceType));
                }
            }
        }

        /// <summary>
        /// 追加回数
        /// </summary>
        public int AdditionalCount { get { return master.AdditionalCount; } }
        
        /// <summary>
        /// ガチャの開催中判定
        /// </summary>
        public bool IsOpen
        {
            get
            {
                long nowTime = Clock.Now();
                // The window is half-open: the gacha is open at exactly the start time and closed
                // at exactly the end time.
                return (master.OpenDateStartAt <= nowTime && nowTime < master.OpenDateEndAt);
            }
        }
        
        /// <summary>
        /// ガチャIDを引数にガチャVOを生成する。
        /// </summary>
        /// <param name="id">ガチャID</param>
        public GachaVO(int id) : this(GachaMaster.Get(id)) { }
        /// <summary>
        /// ガチャマスタを引数にガチャVOを生成する。
        /// </summary>
        /// <param name="master">ガチャマスタ</param>
        public GachaVO(GachaMaster master)
        {
            // Every property reads through this stored master reference.
            this.master = master;
        }
    }
}
