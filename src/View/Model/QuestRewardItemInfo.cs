/*
 * Copies one possible quest drop into display fields for quest selection: name, description,
 * thumbnail, lock flag and additional-drop flag.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエスト選択・ドロップするアイテム一つ分
    /// </summary>
    public class QuestRewardItemInfo
    {
        /// <summary>
        /// All values are copied once; later changes to the VO are not seen.
        /// </summary>
        public QuestRewardItemInfo(QuestRewardItemVO vo)
        {
            Name = vo.Name;
            Description = vo.Description;
            ThumbnailAssetPath = vo.ThumbnailAssetPath;
            // The lock flag is passed through as it is; this class adds no logic.
            IsLock = vo.IsLock;
            IsAdditional = vo.IsAdditional;
        }

        /// <summary>アイテム名</summary>
        public string Name { get; private set; }

        /// <summary>説明</summary>
        public string Description { get; private set; }

        /// <summary>サムネイルのアセットパス</summary>
        public string ThumbnailAssetPath { get; private set; }

        /// <summary>このクエストでまだ入手していないか</summary>
        public bool IsLock { get; private set; }

        /// <summary>追加ドロップか</summary>
        public bool IsAdditional { get; private set; }
    }
}
