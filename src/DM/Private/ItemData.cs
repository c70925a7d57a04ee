/*
 * Tracks owned items by ItemMId. Each Update either stores the item, replacing any earlier entry,
 * or removes the entry when Amount is 0, so Update leaves no zero-amount item in the dictionary.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// アイテムデータ
	/// </summary>
	public class ItemData
	{
		public Dictionary<int, UserItem> Items { get; private set; }

		public ItemData()
		{
			Items = new Dictionary<int, UserItem>();
		}

		/// <summary>
		/// 所持数を更新
		/// </summary>
		public void Update(UserItem[] items)
		{
			items.ForEach(i => Update(i));
		}

		/// <summary>
		/// 所持数を更新
		/// </summary>
		public void Update(UserItem item)
		{
			if (item.Amount == 0)
			{
				if (Items.ContainsKey(item.ItemMId))
				{
					Items.Remove(item.ItemMId);
				}
			}
			else
			{
				if (Items.ContainsKey(item.ItemMId))
				{
					Items[item.ItemMId] = item;
				}
				else
				{
					Items.Add(item.ItemMId, item);
				}
			}
		}
	}
}
