/*
 * Wraps an item master row together with an amount. Every property except Amount reads from the
 * master row, while Amount is fixed at construction. The int constructor looks the row up by id;
 * the quest item subclasses add their own flags on top.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class ItemVO
    {
        /// <summary>
        /// All properties except Amount read through this field, so the row is not copied into the
        /// VO.
        /// </summary>
        private ItemMaster master;

        public int Id
        {
            get
            {
                return master.Id;
            }
        }

        public string Name
        {
            get
            {
                return master.Name;
            }
        }

        /// <summary>所持数</summary>
	    /// <remarks>マスタデータとしての意味を持たないケースでは 0 が設定されている。</remarks>
        public int Amount { get; private set; }

        public string Description
        {
            get
            {
                return master.Description;
            }
        }

        public ItemType ItemType
        {
            get
            {
                return master.ItemType;
            }
        }

        public int EffectValue
        {
            get
            {
                return master.EffectValue;
            }
        }

        /// <summary>
        /// Null for items without a target. Card conversions in the gacha VOs use it as the card
        /// master id and read it with .Value.
        /// </summary>
        public int? TargetValue
        {
            get
            {
                return master.TargetValue;
            }
        }

        public string ThumbnailAssetPath
        {
            get
            {
                return master.ThumbnailAssetPath;
            }
        }

        /// <summary>
        /// Amount defaults to 0, which is the value used when the item only describes master data.
        /// </summary>
        public ItemVO(int itemMId, int amount = 0) 
            : this(ItemMaster.Get(itemMId), amount)
        {
        }

        public ItemVO(ItemMaster master, int amount = 0)
        {
            this.master = master;
            Amount = amount;
        }
    }
}
