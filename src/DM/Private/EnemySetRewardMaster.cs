/*
 * Loads drop entries for enemy sets from m_enemy_set_reward. Each entry is keyed by set id, set
 * pattern and index, and carries an item id, an amount, a drop rate, a bonus rate and an
 * additional flag. Get looks up one entry by all three keys, and GetList returns all entries or
 * those a caller's clause selects. Both build objects through createInstanceFromData. Nothing in
 * this class reads m_enemy_set itself.
 */
using System.Collections.Generic;
namespace Product.DM.Private
{
    public class EnemySetRewardMaster
    {
        public EnemySetRewardMaster(int enemySetId, int enemySetPattern, int index, bool isAdditional, int dropItemMId, int dropAmount, int dropRate, int dropBonusRate)
        {
            this.EnemySetId = enemySetId;
            this.EnemySetPattern = enemySetPattern;
            this.Index = index;
            this.IsAdditional = isAdditional;
            this.DropItemMId = dropItemMId;
            this.DropAmount = dropAmount;
            this.DropRate = dropRate;
            this.DropBonusRate = dropBonusRate;
        }
        
        public int EnemySetId { get; private set; }
        public int EnemySetPattern { get; private set; }
        public int Index { get; private set; }
        public bool IsAdditional { get; private set; }
        public int DropItemMId { get; private set; }
        public int DropAmount { get; private set; }
        public int DropRate { get; private set; }
        public int DropBonusRate { get; private set; }

        public static EnemySetRewardMaster Get(int enemySetId, int enemySetPattern, int index)
        {
            // The index column is wrapped in double quotes because INDEX is an SQL keyword; left
            // unquoted, SQLite would not parse it as a column name.
            string sql = "SELECT * FROM m_enemy_set_reward WHERE enemy_set_id = {0} AND enemy_set_pattern = {1} AND \"index\" = {2}";
            sql = string.Format(sql, enemySetId, enemySetPattern, index);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            if (datalist.Count == 0)
            {
                return null;
            }
            // Only the first matching row is turned into an object, and a miss returns null.
            return createInstanceFromData(datalist[0]);
        }

        private static EnemySetRewardMaster createInstanceFromData(Dictionary<string, object> data)
        {
            int enemySetId = (int)(long)data["enemy_set_id"];
            int enemySetPattern = (int)(long)data["enemy_set_pattern"];
            int index = (int)(long)data["index"];
            // The flag is stored as an integer and compared with zero, so any non-zero value such
            // as 1 or 2 becomes true and only 0 becomes false. A null here throws on unboxing.
            bool isAdditional = 0L != (long)data["is_additional"];
            int dropItemMId = (int)(long)data["drop_item_m_id"];
            int dropAmount = (int)(long)data["drop_amount"];
            int dropRate = (int)(long)data["drop_rate"];
            int dropBonusRate = (int)(long)data["drop_bonus_rate"];
            return new EnemySetRewardMaster(enemySetId, enemySetPattern, index, isAdditional, dropItemMId, dropAmount, dropRate, dropBonusRate);
        }

        /// <summary>
        /// The condition must be a full clause, e.g. "WHERE enemy_set_id = 4 AND enemy_set_pattern
        /// = 1" lists every drop for that set and pattern. Null or empty returns the whole table.
        /// </summary>
        public static List<EnemySetRewardMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if(string.IsNullOrEmpty(condition))
                sql = "SELECT * FROM m_enemy_set_reward";
            else
                sql = string.Format("SELECT * FROM m_enemy_set_reward {0}", condition);
            List<Dictionary<string, object>> datalist = SqliteDB.Get("default").ExecuteQuery(sql);
            List<EnemySetRewardMaster> list = new List<EnemySetRewardMaster>();
            for (int i = 0, imax = datalist.Count; i < imax; i++)
                list.Add(createInstanceFromData(datalist[i]));
            return list;
        }
    }
}
