namespace Product.View.Parts
{
    /// <summary>
    /// クエストのセクション（区切り）の種別
    /// 値の名前がセクション演出のアニメーション名になる
    /// </summary>
    public enum QuestSectionType
    {
        /// <summary>開始</summary>
        Start,
        /// <summary>ウェーブ開始</summary>
        WaveStart,
        /// <summary>ゲーム開始</summary>
        GameStart,
        /// <summary>ゲームクリア</summary>
        GameClear,
        /// <summary>ゲームオーバー</summary>
        GameOver,
    }
}
