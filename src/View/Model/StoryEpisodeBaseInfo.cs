namespace Product.View.Model
{
    /// <summary>
    /// ストーリーの話情報抽象クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public abstract class StoryEpisodeBaseInfo
    {
        /// <summary>
        /// 話の種類を取得
        /// </summary>
        public abstract StoryEpisodeType EpisodeType { get; }
        /// <summary>
        /// 話が属する章(イベント)のIDを取得
        /// </summary>
        public int RelatedChapterID { get; private set; }
        /// <summary>
        /// 章の中の話番号を取得
        /// </summary>
        public int Index { get; private set; }
        /// <summary>
        /// 話の名前を取得
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 話のタイトルを取得
        /// </summary>
        public string Title { get; private set; }
        /// <summary>
        /// 既読か
        /// </summary>
        public bool IsRead { get; private set; }
        /// <summary>
        /// ロックされているか
        /// </summary>
        public bool IsLock { get; private set; }
        /// <summary>
        /// ロック中にタップした時の解放条件の文言
        /// </summary>
        public string UnlockConditionAlertText { get; protected set; }

        protected StoryEpisodeBaseInfo(int relatedChapterId, int index, string name, string title, bool isRead, bool isLock)
        {
            RelatedChapterID = relatedChapterId;
            Index = index;
            Name = name;
            Title = title;
            IsRead = isRead;
            IsLock = isLock;
        }
    }
}
