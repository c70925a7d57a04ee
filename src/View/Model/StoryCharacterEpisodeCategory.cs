namespace Product.View.Model
{
    /// <summary>
    /// キャラクター章の話一覧の種類（サブタブ）
    /// </summary>
    /// <remarks>
    /// The values are cast from raw numbers by the list screen: 1 opens the stories, 2 the
    /// letters.
    /// </remarks>
    public enum StoryCharacterEpisodeCategory
    {
        /// <summary>未選択（一覧は空）</summary>
        None = 0,
        /// <summary>キャラクターストーリー</summary>
        Story = 1,
        /// <summary>手紙</summary>
        Letter = 2,
    }
}
