/*
 * Reads rows of m_tutorial_clear_reward into read-only objects holding an id, a message key, and
 * start and end values. Get fetches one row by id or returns null. GetList returns all rows or
 * those chosen by an appended clause. StartAt and EndAt stay Int64, so unlike the other numeric
 * columns they are never narrowed to int. ReasonMessage localizes the stored key each time it is
 * read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace Product.DM.Private
{
    /// <summary>
    /// s`[gAXeebṽbZ[WobNō
    /// </summary>
    public class TutorialClearRewardMaster
    {
        /// <summary>
        /// R
        /// </summary>
        public TutorialClearRewardMaster
        (
            int        id               ,
            string     reasonMessage    ,
            Int64      startAt          ,
            Int64      endAt               
        )
        {
            this.Id               = id              ;
            // The raw message key is stored here; ReasonMessage localizes it.
            this.reasonMessage    = reasonMessage   ;
            // start_at and end_at are kept at full Int64 width.
            this.StartAt          = startAt         ;
            this.EndAt            = endAt           ;
        }
        /// @endcond

        #region DAO
        /// <summary>
        /// ki
        /// </summary>
        /// <returns>XgXg^.(N: X)</returns>
        public static TutorialClearRewardMaster Get(int id)
        {
            // 1`DB擾
            string sql = "SELECT * FROM m_tutorial_clear_reward WHERE id = {0}";
            // Get(7) runs "SELECT * FROM m_tutorial_clear_reward WHERE id = 7".
            sql = String.Format(sql                  , 
                                id );
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);
            // If no row has this id, the method returns null.
            if (resultSet.Count == 0) return null;

            // 2`DB擾
            var record                        = resultSet[0];
            // Only the first row is used. start_at and end_at are unboxed as Int64 and not
            // narrowed. Neither is read as nullable, so a NULL in either column makes the cast
            // throw.
            TutorialClearRewardMaster tutorialClearRewardMaster =
               new TutorialClearRewardMaster
               (
                    id:(int)(Int64)record["id"],
                    reasonMessage:(string)(String)record["reason_message"],
                    startAt:(Int64)record["start_at"],
                    endAt:(Int64)record["end_at"]
               );

            return tutorialClearRewardMaster;
        }
        /// <summary>
        /// ki
        /// </summary>
        /// <param name="condition">:ȊŌǉ</param>
        /// <returns>XgXg^.(N: X)</returns>
        public static List<TutorialClearRewardMaster> GetList(string condition = null)
        {
            // 1`DB擾
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_tutorial_clear_reward";
            }
            else
            {
                // condition is appended unchanged, so a time filter must use the same units the
                // columns hold, for example "WHERE start_at <= 100 AND end_at >= 100".
                sql = string.Format("SELECT * FROM m_tutorial_clear_reward {0}", condition);
            }
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);

            // 2`XgɊi[
            var tutorialClearRewardMasterList = new List<TutorialClearRewardMaster>();
            for(int i = 0,length = resultSet.Count;i < length;i++)
            {
             var record                        = resultSet[i];
             TutorialClearRewardMaster tutorialClearRewardMaster =
                new TutorialClearRewardMaster
                (
                     id:(int)(Int64)record["id"],
                     reasonMessage:(string)(String)record["reason_message"],
                     startAt:(Int64)record["start_at"],
                     endAt:(Int64)record["end_at"]
                );
             tutorialClearRewardMasterList.Add(tutorialClearRewardMaster);
            }

            // If nothing matches, the result is an empty list, never null.
            return tutorialClearRewardMasterList;
        }
        #endregion DAO
        /// <summary>
        /// ID
        /// </summary>
        public int Id               { get; private set;}
        /// <summary>
        /// shsbZ[W
        /// </summary>
        public string reasonMessage    { get; private set;}
        public string ReasonMessage
        {
            get
            {
                // Each read calls Localizer.Localize on the stored key; the result is not cached.
                return Localizer.Localize (reasonMessage);
            }
        }
        /// <summary>
        /// JnJ
        /// </summary>
        public Int64 StartAt          { get; private set;}
        /// <summary>
        /// I1970N1131 23:59:59̏ꍇ͏Iȕ
        /// </summary>
        public Int64 EndAt            { get; private set;}
    }
}
