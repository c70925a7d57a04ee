/*
 * Reads rows of m_shop_item_product into immutable shop entries. Each entry records what resource
 * and how much of it is consumed, which item and how many of it are sold, a sort order, an
 * optional buy limit and start and end values. Get formats a query for one id and returns null
 * when no row matches. GetList maps every row, with an optional clause appended verbatim. Display
 * name and description are localized each time they are read.
 */
using System;
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class ShopItemProductMaster
    {
        public int Id { get; private set; }
        /// <summary>
        /// Raw keys; Name and Description localize them on every access.
        /// </summary>
        public string name { get; private set; }
        public string Name { get { return Localizer.Localize(name); } }
        public string description { get; private set; }
        public string Description { get { return Localizer.Localize(description); } }
        public string CustomThumbnailAssetPath { get; private set; }
        public ResourceType ResourceType { get; private set; }
        public int ConsumeAmount { get; private set; }
        public int ItemMId { get; private set; }
        public int SellAmount { get; private set; }
        public int Order { get; private set; }
        /// <summary>
        /// Null when buy_limit comes back as null, since the column is read through a nullable
        /// cast.
        /// </summary>
        public int? BuyLimit { get; private set; }
        /// <summary>
        /// Kept as a 64-bit long straight from the column with no narrowing, unlike the other
        /// integers, and nothing in this class compares these values with a clock.
        /// </summary>
        public long StartDateAt { get; private set; }
        public long EndDateAt { get; private set; }

        /// <summary>
        /// Stores each argument unchanged with no validation, so an EndDateAt before its
        /// StartDateAt is kept as given.
        /// </summary>
        public ShopItemProductMaster(int id, string name, string description, string customThumbnailAssetPath, ResourceType resourceType, int consumeAmount, int itemMId, int sellAmount, int order, int? buyLimit, long startDateAt, long endDateAt)
        {
            Id = id;
            this.name = name;
            this.description = description;
            CustomThumbnailAssetPath = customThumbnailAssetPath;
            ResourceType = resourceType;
            ConsumeAmount = consumeAmount;
            ItemMId = itemMId;
            SellAmount = sellAmount;
            Order = order;
            BuyLimit = buyLimit;
            StartDateAt = startDateAt;
            EndDateAt = endDateAt;
        }

        public static ShopItemProductMaster Get(int id)
        {
            var query = "SELECT * FROM m_shop_item_product WHERE id = {0}";
            // Example: id 10 gives SELECT * FROM m_shop_item_product WHERE id = 10.
            query = String.Format(query, id);

            var result = SqliteDB.Get("default").ExecuteQuery(query);
            if (result.Count == 0)
            {
                return null;
            }
            else
            {
                Dictionary<string, object> values = result[0];
                // The order column is read by dictionary key here, so it being an SQL keyword
                // matters only inside a condition written for GetList.
                return new ShopItemProductMaster((int)(long)values["id"], (string)values["name"], (string)values["description"], (string)values["custom_thumbnail_asset_path"], (ResourceType)(int)(long)values["resource_type"], (int)(long)values["consume_amount"], (int)(long)values["item_m_id"], (int)(long)values["sell_amount"], (int)(long)values["order"], (int?)(long?)values["buy_limit"], (long)values["start_date_at"], (long)values["end_date_at"]);
            }
        }

        public static List<ShopItemProductMaster> GetList(string condition = null)
        {
            var query = string.Empty;
            if (String.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_shop_item_product";
            }
            else
            {
                // Example: ORDER BY start_date_at appends only a sort and returns every row.
                query = String.Format("SELECT * FROM m_shop_item_product {0}", condition);
            }

            var result = SqliteDB.Get("default").ExecuteQuery(query);

            var resultList = new List<ShopItemProductMaster>();
            for (int i = 0, imax = result.Count; i < imax; i++)
            {
                var values = result[i];
                // Mirrors the mapping in Get; keep both in step when columns change.
                resultList.Add(new ShopItemProductMaster((int)(long)values["id"], (string)values["name"], (string)values["description"], (string)values["custom_thumbnail_asset_path"], (ResourceType)(int)(long)values["resource_type"], (int)(long)values["consume_amount"], (int)(long)values["item_m_id"], (int)(long)values["sell_amount"], (int)(long)values["order"], (int?)(long?)values["buy_limit"], (long)values["start_date_at"], (long)values["end_date_at"]));
            }

            return resultList;
        }
    }
}
