/*
 * Describes what a gacha can emit. Each m_gacha_emission row ties a gacha id to an item id, with
 * an integer weight, an order number and two flags, contains_confirm and is_new. Get fetches one
 * pairing by gacha id and item id. GetList fetches many; for example, "WHERE gacha_m_id = 5 ORDER
 * BY order_num" returns one gacha's entries sorted by order number. Both go through
 * createInstanceFromData.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class GachaEmissionMaster
    {
        public GachaEmissionMaster(int gachaMId, int itemMId, int weight, bool containsConfirm, int orderNum, bool isNew)
        {
            this.GachaMId = gachaMId;
            this.ItemMId = itemMId;
            this.Weight = weight;
            this.ContainsConfirm = containsConfirm;
            this.OrderNum = orderNum;
            this.IsNew = isNew;
        }
        
        public int GachaMId { get; private set; }
        public int ItemMId { get; private set; }
        public int Weight { get; private set; }
        public bool ContainsConfirm { get; private set; }
        public int OrderNum { get; private set; }
        public bool IsNew { get; private set; }

        public static GachaEmissionMaster Get(int gachaMId, int itemMId)
        {
            string sql = "SELECT * FROM m_gacha_emission WHERE gacha_m_id = {0} AND item_m_id = {1}";
            // Both ids are inlined as decimal text; a pairing that does not exist yields null.
            sql = string.Format(sql, gachaMId, itemMId);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            if (datalist.Count == 0)
            {
                return null;
            }
            return createInstanceFromData(datalist[0]);
        }

        private static GachaEmissionMaster createInstanceFromData(Dictionary<string, object> data)
        {
            int gachaMId = (int)(long)data["gacha_m_id"];
            int itemMId = (int)(long)data["item_m_id"];
            // The weight is copied as stored; nothing here checks its range or sums weights across
            // a gacha.
            int weight = (int)(long)data["weight"];
            // Both flags are integers compared with zero, so any non-zero value counts as true. A
            // null in either column throws on unboxing.
            bool containsConfirm = 0L != (long)data["contains_confirm"];
            int orderNum = (int)(long)data["order_num"];
            bool isNew = 0L != (long)data["is_new"];
            return new GachaEmissionMaster(gachaMId, itemMId, weight, containsConfirm, orderNum, isNew);
        }

        /// <summary>
        /// Null or empty returns all emission rows of every gacha, so callers wanting one gacha
        /// must filter in the clause or afterwards.
        /// </summary>
        public static List<GachaEmissionMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_gacha_emission";
            else
                sql = string.Format("SELECT * FROM m_gacha_emission {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<GachaEmissionMaster> list = new List<GachaEmissionMaster>();
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
