/*
 * Loads rows of m_user_level into read-only objects holding a level and that level's exp, stamina,
 * cost, item id and item amount. Get returns the row for one level, or null. GetList returns the
 * whole table, or the part of it chosen by an appended clause. Every column, including the item id
 * and amount, is read as a required Int64 and narrowed to int, so a NULL anywhere in a row makes
 * the mapping throw.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace Product.DM.Private
{
    /// <summary>
    /// s[U[x}X^.x͊O̗vɂLPŎ؂AK^ɎTU[ŐڑɎ擾.
    /// </summary>
    public class UserLevelMaster
    {
        /// <summary>
        /// R
        /// </summary>
        public UserLevelMaster
        (
            int        level      ,
            int        exp        ,
            int        stamina    ,
            int        cost       ,
            int        itemMId    ,
            int        itemAmount    
        )
        {
            // Level is the value Get matches against.
            this.Level      = level     ;
            this.Exp        = exp       ;
            this.Stamina    = stamina   ;
            this.Cost       = cost      ;
            this.ItemMId    = itemMId   ;
            // Unlike the nullable item fields of StudentCareLvMaster, ItemMId and ItemAmount are
            // plain ints here.
            this.ItemAmount = itemAmount;
        }
        /// @endcond

        #region DAO
        /// <summary>
        /// ki
        /// </summary>
        /// <returns>XgXg^.(N: X)</returns>
        public static UserLevelMaster Get(int level)
        {
            // 1`DB擾
            string sql = "SELECT * FROM m_user_level WHERE level = {0}";
            // Get(10) runs "SELECT * FROM m_user_level WHERE level = 10".
            sql = String.Format(sql                  , 
                                level );
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);
            // A level with no row gives null.
            if (resultSet.Count == 0) return null;

            // 2`DB擾
            var record                        = resultSet[0];
            // Only the first row with that level is used. Each value must be boxed as Int64, or
            // the unboxing cast throws InvalidCastException.
            UserLevelMaster userLevelMaster =
               new UserLevelMaster
               (
                    level:(int)(Int64)record["level"],
                    exp:(int)(Int64)record["exp"],
                    stamina:(int)(Int64)record["stamina"],
                    cost:(int)(Int64)record["cost"],
                    itemMId:(int)(Int64)record["item_m_id"],
                    itemAmount:(int)(Int64)record["item_amount"]
               );

            return userLevelMaster;
        }
        /// <summary>
        /// ki
        /// </summary>
        /// <param name="condition">:ȊŌǉ</param>
        /// <returns>XgXg^.(N: X)</returns>
        public static List<UserLevelMaster> GetList(string condition = null)
        {
            // 1`DB擾
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_user_level";
            }
            else
            {
                // condition goes after the table name unchanged, for example "WHERE level <= 20
                // ORDER BY level".
                sql = string.Format("SELECT * FROM m_user_level {0}", condition);
            }
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);

            // 2`XgɊi[
            var userLevelMasterList = new List<UserLevelMaster>();
            // Rows keep the order the query returns them in; add ORDER BY to condition when level
            // order matters.
            for(int i = 0,length = resultSet.Count;i < length;i++)
            {
             var record                        = resultSet[i];
             UserLevelMaster userLevelMaster =
                new UserLevelMaster
                (
                     level:(int)(Int64)record["level"],
                     exp:(int)(Int64)record["exp"],
                     stamina:(int)(Int64)record["stamina"],
                     cost:(int)(Int64)record["cost"],
                     itemMId:(int)(Int64)record["item_m_id"],
                     itemAmount:(int)(Int64)record["item_amount"]
                );
             userLevelMasterList.Add(userLevelMaster);
            }

            // If nothing matches, the result is an empty list, never null.
            return userLevelMasterList;
        }
        #endregion DAO
        /// <summary>
        /// x
        /// </summary>
        public int Level      { get; private set;}
        /// <summary>
        /// K_xpI
        /// </summary>
        public int Exp        { get; private set;}
        /// <summary>
        /// 
        /// </summary>
        public int Stamina    { get; private set;}
        /// <summary>
        /// u[Starvˁ@x~Stamina/20ivj'1'~
        /// </summary>
        public int Cost       { get; private set;}
        /// <summary>
        /// ACem^}^ID
        /// </summary>
        public int ItemMId    { get; private set;}
        /// <summary>
        /// ACe
        /// </summary>
        public int ItemAmount { get; private set;}
    }
}
