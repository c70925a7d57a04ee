/*
 * One gacha history row, which adds the drawn gacha's name and the draw date to the thumbnail
 * data; both are fixed as display strings when the row is built.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ガチャ履歴の1件
    /// </summary>
    public class GachaHistoryInfo : GachaThumbnailInfo
    {
        public GachaHistoryInfo(GachaHistoryVO vo)
            : base(vo)
        {
            RouteGacha = vo.Gacha.Name;
            Date = TimeUtil.ConvertToListViewDate(vo.Date);
        }

        /// <summary>引いたガチャの名前</summary>
        public string RouteGacha { get; private set; }

        /// <summary>引いた日時の表示</summary>
        public string Date { get; private set; }
    }
}
