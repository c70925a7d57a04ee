/*
 * Reads the player's items in two ways. List queries wrap each owned entry of the item store with
 * its amount. Single lookups start from the item master and attach the owned amount, or zero when
 * the player has none. Item-list views drop the nine special types in the ignore table.
 */
using System.Linq;
using System.Collections.Generic;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM
{
	/// <summary>
	/// アイテムのデータアクセスシステムだー
	/// </summary>
	public static class ItemDM
	{
		/// <summary>
		/// Checked by IsContainsIgnore and applied only when GetAllItemList is called with
		/// forItemList true.
		/// </summary>
		private static readonly ItemType[] IgnoreItemTypeList = {
			ItemType.Coin,
			ItemType.EnishiPoint,
			ItemType.GachaPoint,
			ItemType.Money,
			ItemType.CollectItemCount,
			ItemType.GvgPoint,
			ItemType.UnlockStory,
			ItemType.UnlockStamp,
			ItemType.Tag,
		};

		/// <summary>
		/// パーティ編成に使用しない特殊アイテムを除いたアイテムリストを返す
		/// </summary>
		/// <returns>The item list.</returns>
		public static List<ItemVO> GetAllItemList(bool forItemList)
		{
			var list = DataStore.Instance.ItemData.Items.Values.Select(i => new ItemVO (i.ItemMId, i.Amount));

			if(forItemList) {
				// アイテム一覧からは除外するような特殊アイテム
				return list.Where(vo => !IsContainsIgnore(vo.ItemType)).ToList();
			}

			return list.ToList();
		}

		/// <summary>
		/// Unlike GetAllItemList, no ignore filter applies here.
		/// </summary>
		public static List<ItemVO> GetItemList(ItemType itemType)
		{
			return DataStore.Instance.ItemData.Items.Values
				.Select(i => new ItemVO (i.ItemMId, i.Amount))
				.Where(i => i.ItemType == itemType)
				.ToList();
		}

		/// <summary>
		/// アイテム ID を渡してアイテムデータを取得ー
		/// </summary>
		/// <returns>アイテムデータ</returns>
		/// <param name="itemMId">アイテムマスタ ID</param>
		public static ItemVO GetItem(int itemMId)
		{
			var master = ItemMaster.Get(itemMId);
			return GetItem(master);
		}

		/// <summary>
		/// ガチャIDからガチャチケットを取得だー
		/// </summary>
		/// <returns>The gacha ticket.</returns>
		/// <param name="gachaId">ガチャ ID</param>
		public static ItemVO GetGachaTicket(int gachaId)
		{
			// Takes the first master row whose item type is gacha ticket and whose target value
			// equals gachaId, and returns null when no row matches.
			var master = ItemMaster.GetList(string.Format("WHERE item_type={0} AND target_value={1}", (int)ItemType.GachaTicket, gachaId)).FirstOrDefault();
			if (master == null) {
				return null;
			}
			return GetItem(master);
		}

		private static ItemVO GetItem(ItemMaster master)
		{
			UserItem chara;
			// An item the player does not own still yields an ItemVO, with amount 0 rather than
			// null.
			if (DataStore.Instance.ItemData.Items.TryGetValue(master.Id, out chara)) {
				return new ItemVO(master, chara.Amount);
			}
			return new ItemVO(master, 0);
		}

		private static bool IsContainsIgnore(ItemType itemType) 
		{
			for( var i=0; i<IgnoreItemTypeList.Length; ++i) {
				if(IgnoreItemTypeList[i]==itemType) {
					return true;
				}
			}
			return false;
		}
	}
}
