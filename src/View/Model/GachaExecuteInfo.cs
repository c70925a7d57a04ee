using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ガチャを引いた結果
    /// </summary>
    public class GachaExecuteInfo
    {
        public GachaExecuteInfo(GachaExecuteVO vo)
        {
            GainedEnishiPoint = vo.GainedEnishiPoint;
            // Kept in the server's order, which is the order the pages are shown.
            Acquired = vo.Acquired.Select(a => new GachaAcquiredInfo(a)).ToArray();
            ExistMoveToPresentBox = vo.ExistMoveToPresentBox;
        }

        /// <summary>獲得した縁飾りポイント</summary>
        public int GainedEnishiPoint { get; private set; }

        /// <summary>引いたもの</summary>
        public GachaAcquiredInfo[] Acquired { get; private set; }

        /// <summary>プレゼントボックスに送られたものがあるか</summary>
        public bool ExistMoveToPresentBox { get; private set; }
    }
}
