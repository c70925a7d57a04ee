using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット売却結果情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class UnitSellResultInfo
    {
        /// <summary>
        /// ドライラン結果情報
        /// </summary>
        public readonly SellCardStatusType Status;

        /// <summary>
        /// 売却による増加コインを取得
        /// </summary>
        public int Coin { get; private set; }
        /// <summary>
        /// 売却可能数超過状態
        /// </summary>
        public bool IsMaxSelectCountOver { get { return (Status & SellCardStatusType.MaxSelectCountOver) != 0; } }
        /// <summary>
        /// レア度５キャラクターが含まれているかどうか
        /// </summary>
        public bool IsIncludeHighRare { get { return (Status & SellCardStatusType.IncludeHighRare) != 0; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vo">カード売却結果価値オブジェクト</param>
        public UnitSellResultInfo(SellCardResultVO vo)
        {
            // Status is a bit set, so several warnings can be set at once.
            Status = vo.Status;
            Coin = vo.Coin;
        }
    }
}
