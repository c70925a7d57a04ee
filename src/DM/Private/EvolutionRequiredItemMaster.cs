/*
 * Maps rows of m_evolution_required_item into read-only objects. Each row pairs a character type
 * and rarity with an item id and the amount needed of that item. Get returns the row for one
 * character type, rarity and item, or null. GetList returns rows for a caller-supplied clause; for
 * example, "WHERE character_type = 1 AND rare = 3" gathers every item listed for that pair.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class EvolutionRequiredItemMaster
    {
        public EvolutionRequiredItemMaster(CharacterType characterType, int rare, int itemMId, int amount)
        {
            this.CharacterType = characterType;
            this.Rare = rare;
            this.ItemMId = itemMId;
            this.Amount = amount;
        }
        
        public CharacterType CharacterType { get; private set; }
        public int Rare { get; private set; }
        public int ItemMId { get; private set; }
        public int Amount { get; private set; }

        public static EvolutionRequiredItemMaster Get(CharacterType characterType, int rare, int itemMId)
        {
            string sql = "SELECT * FROM m_evolution_required_item WHERE character_type = {0} AND rare = {1} AND item_m_id = {2}";
            // characterType is cast to int so its number, not its member name, is placed in the
            // query.
            sql = string.Format(sql, (int)characterType, rare, itemMId);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            if (datalist.Count == 0)
            {
                return null;
            }
            // When several rows share these three keys, only the first one returned becomes the
            // result.
            return createInstanceFromData(datalist[0]);
        }

        private static EvolutionRequiredItemMaster createInstanceFromData(Dictionary<string, object> data)
        {
            // The value goes from boxed long to int to CharacterType; the enum conversion does no
            // range check, so unknown numbers still pass through.
            CharacterType characterType = (CharacterType)(int)(long)data["character_type"];
            int rare = (int)(long)data["rare"];
            int itemMId = (int)(long)data["item_m_id"];
            int amount = (int)(long)data["amount"];
            return new EvolutionRequiredItemMaster(characterType, rare, itemMId, amount);
        }

        /// <summary>
        /// Null or empty returns every row; a condition without a leading WHERE or ORDER BY would
        /// not form a valid query.
        /// </summary>
        public static List<EvolutionRequiredItemMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_evolution_required_item";
            else
                sql = string.Format("SELECT * FROM m_evolution_required_item {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<EvolutionRequiredItemMaster> list = new List<EvolutionRequiredItemMaster>();
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
