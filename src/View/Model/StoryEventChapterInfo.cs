using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのイベント章情報（イベント1つ分）
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StoryEventChapterInfo
    {
        /// <summary>
        /// イベント種別
        /// </summary>
        public EventKind Kind { get; private set; }
        /// <summary>
        /// イベントID
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// イベント名
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// イベントの画像
        /// </summary>
        public string AssetPath { get; private set; }
        /// <summary>
        /// 読める未読の話があるか
        /// </summary>
        public bool HasNew { get; private set; }

        public StoryEventChapterInfo(StoryEventChapterVO vo)
        {
            Kind = vo.Kind;
            Id = vo.Id;
            Name = vo.Name;
            AssetPath = vo.AssetPath;
            HasNew = vo.HasNew;
        }
    }
}
