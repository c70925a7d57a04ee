/*
 * Maps rows of m_student_care_lv into read-only objects holding a level, a point value and an
 * optional item id and item amount. Get returns the row for one lv, or null if there is none.
 * GetList returns all rows, or those chosen by an appended SQL clause, always as a list. The two
 * item columns are read as nullable, so a row with NULL in them keeps null in the object instead
 * of zero.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace Product.DM.Private
{
    /// <summary>
    /// s&dcߘg^̕LDx
    /// </summary>
    public class StudentCareLvMaster
    {
        /// <summary>
        /// R
        /// </summary>
        public StudentCareLvMaster
        (
            int        lv          ,
            int        point       ,
            int?       itemMId     ,
            int?       itemAmount     
        )
        {
            this.Lv          = lv         ;
            // Point is a required int, while the two item fields may each be null on their own,
            // because each column is checked separately.
            this.Point       = point      ;
            this.ItemMId     = itemMId    ;
            this.ItemAmount  = itemAmount ;
        }
        /// @endcond

        #region DAO
        /// <summary>
        /// ki
        /// </summary>
        /// <returns>XgXg^.(N: X)</returns>
        public static StudentCareLvMaster Get(int lv)
        {
            // 1`DB擾
            string sql = "SELECT * FROM m_student_care_lv WHERE lv = {0}";
            // Get(3) runs "SELECT * FROM m_student_care_lv WHERE lv = 3".
            sql = String.Format(sql                  , 
                                lv );
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);
            // If no row has this lv, the method returns null rather than throwing.
            if (resultSet.Count == 0) return null;

            // 2`DB擾
            var record                        = resultSet[0];
            // Only the first matching row is used. item_m_id and item_amount are unboxed as
            // Int64?, so a stored null becomes null. lv and point must hold Int64 values or the
            // cast throws.
            StudentCareLvMaster studentCareLvMaster =
               new StudentCareLvMaster
               (
                    lv:(int)(Int64)record["lv"],
                    point:(int)(Int64)record["point"],
                    itemMId:(Int64?)record["item_m_id"] == null ? null: (int?)(Int64?)record["item_m_id"],
                    itemAmount:(Int64?)record["item_amount"] == null ? null: (int?)(Int64?)record["item_amount"]
               );

            return studentCareLvMaster;
        }
        /// <summary>
        /// ki
        /// </summary>
        /// <param name="condition">:ȊŌǉ</param>
        /// <returns>XgXg^.(N: X)</returns>
        public static List<StudentCareLvMaster> GetList(string condition = null)
        {
            // 1`DB擾
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_student_care_lv";
            }
            else
            {
                // condition is appended after the table name unchanged, so it must include its own
                // WHERE or ORDER BY, for example "ORDER BY lv".
                sql = string.Format("SELECT * FROM m_student_care_lv {0}", condition);
            }
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);

            // 2`XgɊi[
            var studentCareLvMasterList = new List<StudentCareLvMaster>();
            for(int i = 0,length = resultSet.Count;i < length;i++)
            {
             var record                        = resultSet[i];
             StudentCareLvMaster studentCareLvMaster =
                new StudentCareLvMaster
                (
                     lv:(int)(Int64)record["lv"],
                     point:(int)(Int64)record["point"],
                     itemMId:(Int64?)record["item_m_id"] == null ? null: (int?)(Int64?)record["item_m_id"],
                     itemAmount:(Int64?)record["item_amount"] == null ? null: (int?)(Int64?)record["item_amount"]
                );
             studentCareLvMasterList.Add(studentCareLvMaster);
            }

            // If nothing matches, the result is an empty list, never null.
            return studentCareLvMasterList;
        }
        #endregion DAO
        /// <summary>
        /// LNN^Cxg
        /// </summary>
        public int Lv          { get; private set;}
        /// <summary>
        /// {{lv=0ɓB܂(S)
        /// </summary>
        public int Point       { get; private set;}
        /// <summary>
        /// lv=0Ŏg^[®㏑L
        /// </summary>
        public int? ItemMId     { get; private set;}
        /// <summary>
        /// ItemAmount comes from item_amount and can be null whether or not ItemMId is.
        /// </summary>
        public int? ItemAmount  { get; private set;}
    }
}
