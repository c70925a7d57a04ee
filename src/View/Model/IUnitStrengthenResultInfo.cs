namespace Product.View.Model
{
    /// <summary>
    /// ユニット育成（強化・アイテム強化・スキル強化・リミットブレイク・進化）の実行結果情報
    /// </summary>
    /// <remarks>
    /// The execute models return one of these from both the dry run and the real run, so the
    /// strengthen views can show coin, warnings and the resulting unit without knowing which kind
    /// of growth produced it. Views that need more cast to the concrete result type.
    /// </remarks>
    public interface IUnitStrengthenResultInfo
    {
        /// <summary>
        /// 消費コイン
        /// </summary>
        int Coin { get; }

        /// <summary>
        /// 消費コインのテキスト
        /// </summary>
        string CoinText { get; }

        /// <summary>
        /// コインが足りないか
        /// </summary>
        bool IsNotEnoughCoin { get; }

        /// <summary>
        /// 既に強化回数が満了に達していたか
        /// </summary>
        bool IsMaxStrengthenCount { get; }

        /// <summary>
        /// 実行したために強化回数が満了に達するか
        /// </summary>
        bool IsBecomeMaxCount { get; }

        /// <summary>
        /// 結果ユニット情報
        /// </summary>
        UnitListInfo ResultUnitInfo { get; }

        /// <summary>
        /// 再生するボイスのパス
        /// </summary>
        string VoicePath { get; }
    }
}
