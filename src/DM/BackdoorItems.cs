/*
 * Collects item ids and their amounts in two parallel lists, where entry i of Ids goes with entry
 * i of Amounts. Items are added either directly or by looking up ItemMaster rows by item type.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM {
	public class BackdoorItems {
		public BackdoorItems() {
			Ids = new List<int>();
			Amounts = new List<int>();
		}
		public BackdoorItems(int id, int amount) : this() {
			Add(id, amount);
		}
		public BackdoorItems(List<int> ids, List<int> amounts) : this() {
			Add(ids, amounts);
		}
		
		public List<int> Ids { get; set; }
		public List<int> Amounts { get; set; }
		
		public void Add(int id, int amount) {
			Ids.Add(id);
			Amounts.Add(amount);
		}
		public void Add(List<int> ids, List<int> amounts) {
			Ids.AddRange(ids);
			Amounts.AddRange(amounts);
		}
		
		public ItemMaster AddOneByItemType(ItemType itemType, int amount) {
			// Ordering by id with LIMIT 1 picks the master with the lowest id for this type.
			var where = string.Format("WHERE item_type = {0} ORDER BY id LIMIT 1", (int)itemType);
			var itemMaster = ItemMaster.GetList(where).FirstOrDefault();
			Ids.Add(itemMaster.Id);
			Amounts.Add(amount);
			return itemMaster;
		}
		
		public List<ItemMaster> AddAllByItemType(ItemType itemType, int amount) {
			var where = string.Format("WHERE item_type = {0}", (int)itemType);
			var itemMasters = ItemMaster.GetList(where).ToList();
			Ids.AddRange(itemMasters.Select(i => i.Id));
			// Each found master gets the same amount, so three masters with amount 5 append 5, 5,
			// 5 and the two lists stay aligned.
			Amounts.AddRange(itemMasters.Select(i => amount));
			return itemMasters;
		}
	}
}
