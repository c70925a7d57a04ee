namespace Product.DM
{
    /// <summary>
    /// An item view that adds a flag for whether the tag is new; the amount defaults to 0.
    /// </summary>
    public class TagVO : ItemVO
    {
        public bool IsNew { get; private set; }

        public TagVO(bool isNew, Private.ItemMaster master, int amount = 0) : base(master, amount)
        {
            this.IsNew = isNew;
        }
    }
}
