/*
 * Maps rows of m_tutorial_clear_reward_item into read-only objects, each pairing a reward id with
 * an item id and an amount. Get looks up one row by both ids together and returns the first match,
 * or null. GetList returns all rows or those selected by an appended clause; for example, "WHERE
 * tutorial_clear_reward_m_id = 2" gives every item row for reward id 2.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace Product.DM.Private
{
    /// <summary>
    /// s`[gAXeebṽ^.
    /// </summary>
    public class TutorialClearRewardItemMaster
    {
        /// <summary>
        /// R
        /// </summary>
        public TutorialClearRewardItemMaster
        (
            int    tutorialClearRewardMId   ,
            int    itemMId                  ,
            int    amount                      
        )
        {
            // No value is checked here; the three ints are stored as given.
            this.TutorialClearRewardMId   = tutorialClearRewardMId  ;
            this.ItemMId                  = itemMId                 ;
            this.Amount                   = amount                  ;
        }
        /// @endcond

        #region DAO
        /// <summary>
        /// ki
        /// </summary>
        /// <returns>XgXg^.(N: X)</returns>
        public static TutorialClearRewardItemMaster Get(int tutorialClearRewardMId, int itemMId)
        {
            // 1`DB擾
            string sql = "SELECT * FROM m_tutorial_clear_reward_item WHERE tutorial_clear_reward_m_id = {0} AND item_m_id = {1}";
            // The two ids fill {0} and {1} in argument order, so swapping them would search for
            // the reward id in item_m_id. Get(2, 100) ends with "WHERE tutorial_clear_reward_m_id
            // = 2 AND item_m_id = 100".
            sql = String.Format(sql                  , 
                                tutorialClearRewardMId, 
                                itemMId );
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);
            // If the pair is not present, the method returns null.
            if (resultSet.Count == 0) return null;

            // 2`DB擾
            var record                        = resultSet[0];
            // All three columns are required and must hold Int64 values. If the same pair appears
            // more than once, only the first row is read.
            TutorialClearRewardItemMaster tutorialClearRewardItemMaster =
               new TutorialClearRewardItemMaster
               (
                    tutorialClearRewardMId:(int)(Int64)record["tutorial_clear_reward_m_id"],
                    itemMId:(int)(Int64)record["item_m_id"],
                    amount:(int)(Int64)record["amount"]
               );

            return tutorialClearRewardItemMaster;
        }
        /// <summary>
        /// ki
        /// </summary>
        /// <param name="condition">:ȊŌǉ</param>
        /// <returns>XgXg^.(N: X)</returns>
        public static List<TutorialClearRewardItemMaster> GetList(string condition = null)
        {
            // 1`DB擾
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_tutorial_clear_reward_item";
            }
            else
            {
                // condition is appended verbatim after the table name, so it needs its own WHERE
                // or ORDER BY.
                sql = string.Format("SELECT * FROM m_tutorial_clear_reward_item {0}", condition);
            }
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);

            // 2`XgɊi[
            var tutorialClearRewardItemMasterList = new List<TutorialClearRewardItemMaster>();
            // Rows keep the order the query returns them in.
            for(int i = 0,length = resultSet.Count;i < length;i++)
            {
             var record                        = resultSet[i];
             TutorialClearRewardItemMaster tutorialClearRewardItemMaster =
                new TutorialClearRewardItemMaster
                (
                     tutorialClearRewardMId:(int)(Int64)record["tutorial_clear_reward_m_id"],
                     itemMId:(int)(Int64)record["item_m_id"],
                     amount:(int)(Int64)record["amount"]
                );
             tutorialClearRewardItemMasterList.Add(tutorialClearRewardItemMaster);
            }

            // If no rows match, the result is an empty list, never null.
            return tutorialClearRewardItemMasterList;
        }
        #endregion DAO
        /// <summary>
        /// [gAXeebvID
        /// </summary>
        public int TutorialClearRewardMId   { get; private set;}
        /// <summary>
        /// ACeID
        /// </summary>
        public int ItemMId                  { get; private set;}
        /// <summary>
        /// Amount is read from the amount column and narrowed from Int64 to int, like the ids.
        /// </summary>
        public int Amount                   { get; private set;}
    }
}
