namespace Product.DM
{
    /// <summary>
    /// 妖怪進化素材選択後のレスポンスから生成される進化に関する情報
    /// </summary>
    public class EvolutionYokaiResultVO
    {
        /// <summary> 進化状態 </summary>
        public EvolutionStatusType Status { get; private set; }
        /// <summary> 進化後に付与される妖怪カード </summary>
        public MyYokaiCardVO ResultYokaiCardVO { get; private set; }
        /// <summary> 仮戻し硬貨 </summary>
        public int Coin { get; private set; }
        
        /// <summary>
        /// 妖怪進化素材選択後のレスポンスから生成
        /// </summary>
        /// <param name="status">進化状態</param>
        /// <param name="resultYokaiCardVO">進化後に付与される妖怪カードVO</param>
        /// <param name="coin">進化によって戻ってくる硬貨</param>
        public EvolutionYokaiResultVO(EvolutionStatusType status, MyYokaiCardVO resultYokaiCardVO, int coin)
        {
            // The values are kept as given by the response; no check is made here on the status or
            // the coin amount.
            Status = status;
            ResultYokaiCardVO = resultYokaiCardVO;
            Coin = coin;
        }
    }
}
