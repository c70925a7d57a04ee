/*
 * Builds the name, thumbnail path, rarity and evolution flag shared by gacha card and item rows,
 * which GachaEmissionInfo extends for the emission list. The constructor picks one source in
 * order: student card, then yokai card, then plain item.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ガチャのサムネイル表示情報（排出カード・履歴の共通部分）
    /// </summary>
    /// <remarks>
    /// A card shows its thumbnail art; a plain item shows the item's thumbnail with no rarity.
    /// </remarks>
    public abstract class GachaThumbnailInfo : GachaRateInfoCell
    {
        /// <summary>
        /// When the VO has neither Student nor Yokai, its Item must be set, since the item branch
        /// reads it.
        /// </summary>
        protected GachaThumbnailInfo(GachaThumbnailVO vo)
        {
            Rare = vo.Rare;
            IsEvolution = vo.IsEvolution;
            // False for both yokai cards and plain items, so this flag alone cannot tell a card
            // from an item.
            IsStudent = vo.Student != null;
            // If both Student and Yokai are set, the student is used and the yokai is ignored.
            if (vo.Student != null)
            {
                Name = vo.Student.Name;
                AssetPath = PathUtil.GetCardThumbPath(vo.Student);
            }
            else if (vo.Yokai != null)
            {
                Name = vo.Yokai.Name;
                AssetPath = PathUtil.GetCardThumbPath(vo.Yokai);
            }
            else
            {
                Name = vo.Item.Name;
                AssetPath = vo.Item.ThumbnailAssetPath;
            }
        }

        /// <summary>カード名（アイテム名）</summary>
        public string Name { get; private set; }

        /// <summary>サムネイルのアセットパス</summary>
        public string AssetPath { get; private set; }

        /// <summary>レア度（アイテムは0）</summary>
        public int Rare { get; private set; }

        /// <summary>進化済みか</summary>
        public bool IsEvolution { get; private set; }

        /// <summary>学生カードか</summary>
        public bool IsStudent { get; private set; }
    }
}
