using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのメイン章情報
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StoryMainChapterInfo
    {
        /// <summary>
        /// 章のID
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// 章の名前
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 章のタイトル
        /// </summary>
        public string Title { get; private set; }
        /// <summary>
        /// 章の画像
        /// </summary>
        public string AssetPath { get; private set; }
        /// <summary>
        /// 未読の話があるか
        /// </summary>
        public bool HasNew { get; private set; }
        /// <summary>
        /// 章の話をすべて読んだか
        /// </summary>
        public bool IsAllRead { get; private set; }

        public StoryMainChapterInfo(StoryMainChapterVO vo)
        {
            Id = vo.Id;
            Name = vo.Name;
            Title = vo.Title;
            AssetPath = vo.AssetPath;
            HasNew = vo.HasNew;
            IsAllRead = vo.IsAllRead;
        }
    }
}
