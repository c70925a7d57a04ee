/*
 * Loads the item list once at construction, wrapping each ItemDM entry in ItemInfo.
 */
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    public class ItemListModel
    {
        public System.Collections.Generic.List<ItemInfo> ItemList { get; private set; }

        public ItemListModel()
        {
            ItemList = ItemDM.GetAllItemList(true).Select(i => new ItemInfo(i)).ToList();
        }
    }
}
