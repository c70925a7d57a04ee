/*
 * Reads gacha definitions from m_gacha. Each has an id, an order number, a name and description,
 * an asset path, a resource type with an amount, an additional count, and open-date start and end
 * values kept as long. Name and Description localize the raw name and description on each read,
 * while the lower-case properties keep the stored strings. Get returns the definition for an id or
 * null, and GetList returns definitions for an optional clause.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class GachaMaster
    {
        public GachaMaster(int id, int orderNum, string name, string description, string assetPath, ResourceType resourceType, int resourceAmount, int additionalCount, long openDateStartAt, long openDateEndAt)
        {
            this.Id = id;
            this.OrderNum = orderNum;
            this.name = name;
            this.description = description;
            this.AssetPath = assetPath;
            this.ResourceType = resourceType;
            this.ResourceAmount = resourceAmount;
            this.AdditionalCount = additionalCount;
            this.OpenDateStartAt = openDateStartAt;
            this.OpenDateEndAt = openDateEndAt;
        }
        
        public int Id { get; private set; }
        public int OrderNum { get; private set; }
        public string name { get; private set; }
        /// <summary>
        /// Localize is called on every access, so repeated reads repeat the lookup.
        /// </summary>
        public string Name { get { return Localizer.Localize(name); } }
        public string description { get; private set; }
        public string Description { get { return Localizer.Localize(description); } }
        public string AssetPath { get; private set; }
        public ResourceType ResourceType { get; private set; }
        public int ResourceAmount { get; private set; }
        public int AdditionalCount { get; private set; }
        public long OpenDateStartAt { get; private set; }
        public long OpenDateEndAt { get; private set; }

        public static GachaMaster Get(int id)
        {
            string sql = "SELECT * FROM m_gacha WHERE id = {0}";
            sql = string.Format(sql, id);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            if (datalist.Count == 0)
            {
                return null;
            }
            // Only the first row returned for the id is used.
            return createInstanceFromData(datalist[0]);
        }

        private static GachaMaster createInstanceFromData(Dictionary<string, object> data)
        {
            int id = (int)(long)data["id"];
            int orderNum = (int)(long)data["order_num"];
            string name = (string)data["name"];
            string description = (string)data["description"];
            string assetPath = (string)data["asset_path"];
            // The stored integer is converted to ResourceType with no range check, so a number
            // outside the named members still yields a value.
            ResourceType resourceType = (ResourceType)(int)(long)data["resource_type"];
            int resourceAmount = (int)(long)data["resource_amount"];
            int additionalCount = (int)(long)data["additional_count"];
            // The open-date bounds are unboxed to long without narrowing, keeping values beyond
            // the int range intact; a null throws.
            long openDateStartAt = (long)data["open_date_start_at"];
            long openDateEndAt = (long)data["open_date_end_at"];
            return new GachaMaster(id, orderNum, name, description, assetPath, resourceType, resourceAmount, additionalCount, openDateStartAt, openDateEndAt);
        }

        /// <summary>
        /// The condition must be a whole clause, e.g. "ORDER BY order_num" lists every gacha by
        /// order number. Null or empty means no clause at all.
        /// </summary>
        public static List<GachaMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_gacha";
            else
                sql = string.Format("SELECT * FROM m_gacha {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<GachaMaster> list = new List<GachaMaster>();
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
