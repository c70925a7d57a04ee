namespace Product.View.Model
{
    /// <summary>
    /// キャラクターストーリー章一覧の絞り込み（タブ順）
    /// </summary>
    public enum StoryCharacterFilter
    {
        /// <summary>全員</summary>
        All,
        /// <summary>中等部</summary>
        JuniorHighSchool,
        /// <summary>高等部</summary>
        HighSchool,
        /// <summary>大学</summary>
        College,
        /// <summary>教師</summary>
        Teacher,
        /// <summary>妖怪</summary>
        Yokai,
    }
}
