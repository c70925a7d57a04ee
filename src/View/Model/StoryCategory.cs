namespace Product.View.Model
{
    /// <summary>
    /// ストーリー一覧のカテゴリ（上部タブ）
    /// </summary>
    public enum StoryCategory
    {
        /// <summary>メインストーリー</summary>
        Main,
        /// <summary>キャラクターストーリー（手紙を含む）</summary>
        Chara,
        /// <summary>イベントストーリー</summary>
        Event,
    }
}
