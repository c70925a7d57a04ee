/*
 * Turns rows of m_item into read-only item definitions. Each has a type, an amount limit, an
 * optional target value, an effect value, display text and a thumbnail path. Get finds one item by
 * id, and GetList reads all items or those filtered by an appended SQL clause; both map the
 * columns the same way. Name and Description are localized from the stored text each time they are
 * read.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class ItemMaster
	{
		public ItemMaster(int id, ItemType itemType, int amountLimit, int? targetValue, int effectValue, string name, string description, string thumbnailAssetPath)
		{
			this.Id = id;
			this.ItemType = itemType;
			this.AmountLimit = amountLimit;
			this.TargetValue = targetValue;
			this.EffectValue = effectValue;
			this.name = name;
			this.description = description;
			this.ThumbnailAssetPath = thumbnailAssetPath;
		}

		public static ItemMaster Get(int id)
		{
			string query = "SELECT * FROM m_item WHERE id = {0}";
			query = string.Format(query, id);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			// target_value may be null. The entry is unboxed as long? and, only if it holds a
			// value, unboxed again and narrowed to int. A stored 7 becomes 7, and a null column
			// leaves TargetValue null.
			return new ItemMaster(
				(int)(long)dictionary["id"], 
				(ItemType)(int)(long)dictionary["item_type"], 
				(int)(long)dictionary["amount_limit"], 
				(long?)dictionary["target_value"] != null ? (int?)(int)((long?)dictionary["target_value"]).Value : null, 
				(int)(long)dictionary["effect_value"], 
				(string)dictionary["name"], 
				(string)dictionary["description"], 
				(string)dictionary["thumbnail_asset_path"]
			);
		}

		public static List<ItemMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_item";
			}
			else
			{
				query = string.Format("SELECT * FROM m_item {0}", condition);
			}

			List<ItemMaster> ret = new List<ItemMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				// Mirrors the column mapping in Get, including the nullable handling of
				// target_value, so the two must be kept in step.
				ret.Add(new ItemMaster(
					(int)(long)dictionary["id"], 
					(ItemType)(int)(long)dictionary["item_type"], 
					(int)(long)dictionary["amount_limit"], 
					(long?)dictionary["target_value"] != null ? (int?)(int)((long?)dictionary["target_value"]).Value : null, 
					(int)(long)dictionary["effect_value"], 
					(string)dictionary["name"], 
					(string)dictionary["description"], 
					(string)dictionary["thumbnail_asset_path"]
				));
			}
			return ret;
		}

		public int Id { get; private set; }
		public ItemType ItemType { get; private set; }
		public int AmountLimit { get; private set; }
		/// <summary>
		/// Null means the row had no target value. The other integer properties cannot be null,
		/// because their columns are read with non-nullable casts that throw on a null entry.
		/// </summary>
		public int? TargetValue { get; private set; }
		public int EffectValue { get; private set; }
		public string name { get; private set; }
		public string Name
		{
			get
			{
				return Localizer.Localize(name);
			}
		}
		public string description { get; private set; }
		public string Description
		{
			get
			{
				return Localizer.Localize(description);
			}
		}
		public string ThumbnailAssetPath { get; private set; }
	}
}
