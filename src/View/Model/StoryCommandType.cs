namespace Product.View.Model
{
    /// <summary>
    /// ストーリーコマンドの種類。画面はこれでコマンドを実行するパーツを選ぶ。
    /// </summary>
    /// <remarks>
    /// The value also serves as a tween id, so it starts at 1.
    /// </remarks>
    public enum StoryCommandType
    {
        /// <summary>BGM・SE</summary>
        Sound = 1,
        /// <summary>背景</summary>
        Background = 2,
        /// <summary>セリフ・話者の切り替え</summary>
        Serif = 3,
        /// <summary>キャラクターの表示・演出</summary>
        Character = 4,
        /// <summary>アイテム表示</summary>
        Item = 5,
        /// <summary>手紙表示</summary>
        Letter = 6,
        /// <summary>選択肢</summary>
        Branch = 7,
        /// <summary>画面のフラッシュ・揺れ</summary>
        ScreenEffect = 8,
    }
}
