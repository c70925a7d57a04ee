using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// アイテム情報クラス
    /// ViewクラスとDMのVOの仲介役
    /// </summary>
    public class ItemInfo
    {
        /// <summary>
        /// インスタンスを生成する。
        /// </summary>
        /// <param name="vo">アイテムVO</param>
        public ItemInfo(ItemVO vo)
        {
            Id = vo.Id;
            ItemType = vo.ItemType;
            Name = vo.Name;
            Description = vo.Description;
            ThumbnailAssetPath = vo.ThumbnailAssetPath;
            Amount = vo.Amount;
        }

        /// <summary>
        /// アイテムマスターIDと数からインスタンスを生成する。
        /// </summary>
        /// <param name="itemMId">アイテムマスターID</param>
        /// <param name="amount">アイテム数</param>
        public ItemInfo(int itemMId, int amount)
            : this(new ItemVO(itemMId, amount))
        {
        }

        /// <summary>
        /// アイテムマスターID
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// アイテム種別
        /// </summary>
        public ItemType ItemType { get; private set; }

        /// <summary>
        /// アイテム名 (派生クラスが表示用の書式に変えることがある)
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// 説明
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// アイテムの画像へのアセットパス
        /// </summary>
        public string ThumbnailAssetPath { get; private set; }

        /// <summary>
        /// アイテム数
        /// </summary>
        public int Amount { get; private set; }

        /// <summary>
        /// アイテム数の表示 (例: 「x3」)
        /// </summary>
        public string AmountText
        {
            get { return string.Format(Localizer.Localize("UI_PARAM_ITEM_QUANTITY"), Amount); }
        }
    }
}
