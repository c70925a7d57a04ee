/*
 * Maps rows of the m_student_card_lv table, read through SqliteDB's "default" connection, into
 * read-only objects that hold a level and an experience value. Get fetches the single row whose lv
 * matches and returns null when there is none. GetList returns every row, or only the rows chosen
 * by an SQL tail the caller supplies, as a list that may be empty. Both methods build each object
 * with the constructor from the row dictionary, so renaming a column means editing both mappings.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace Product.DM.Private
{
    /// <summary>
    /// s&dcg^̑o|Ĝ
    /// </summary>
    public class StudentCardLvMaster
    {
        /// <summary>
        /// R
        /// </summary>
        public StudentCardLvMaster
        (
            int        lv   ,
            int        exp     
        )
        {
            // Both values are set only here; the private setters keep the object unchanged after
            // construction.
            this.Lv   = lv  ;
            this.Exp     = exp    ;
        }
        /// @endcond

        #region DAO
        /// <summary>
        /// ki
        /// </summary>
        /// <returns>XgXg^.(N: X)</returns>
        public static StudentCardLvMaster Get(int lv)
        {
            // 1`DB擾
            string sql = "SELECT * FROM m_student_card_lv WHERE lv = {0}";
            // The int goes straight into the WHERE clause, so for lv 5 the query ends with "WHERE
            // lv = 5".
            sql = String.Format(sql                  , 
                                lv );
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);
            // When no row matches, the method returns null instead of throwing, so callers must
            // check the result.
            if (resultSet.Count == 0) return null;

            // 2`DB擾
            var record                        = resultSet[0];
            // If several rows share the same lv, only the first is used. Each column must be boxed
            // as Int64 or the unboxing cast throws; the value is then narrowed to int.
            StudentCardLvMaster studentCardLvMaster =
               new StudentCardLvMaster
               (
                    lv:(int)(Int64)record["lv"],
                    exp:(int)(Int64)record["exp"]
               );

            return studentCardLvMaster;
        }
        /// <summary>
        /// ki
        /// </summary>
        /// <param name="condition">:ȊŌǉ</param>
        /// <returns>XgXg^.(N: X)</returns>
        public static List<StudentCardLvMaster> GetList(string condition = null)
        {
            // 1`DB擾
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_student_card_lv";
            }
            else
            {
                // condition is appended after the table name unchanged, so it must be a whole
                // clause such as "WHERE lv > 3" or "ORDER BY lv".
                sql = string.Format("SELECT * FROM m_student_card_lv {0}", condition);
            }
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);

            // 2`XgɊi[
            var studentCardLvMasterList = new List<StudentCardLvMaster>();
            for(int i = 0,length = resultSet.Count;i < length;i++)
            {
             var record                        = resultSet[i];
             StudentCardLvMaster studentCardLvMaster =
                new StudentCardLvMaster
                (
                     lv:(int)(Int64)record["lv"],
                     exp:(int)(Int64)record["exp"]
                );
             studentCardLvMasterList.Add(studentCardLvMaster);
            }

            // If nothing matches, the result is an empty list, never null.
            return studentCardLvMasterList;
        }
        #endregion DAO
        /// <summary>
        /// LNN^Cxg
        /// </summary>
        public int Lv   { get; private set;}
        /// <summary>
        /// oߗl
        /// </summary>
        public int Exp     { get; private set;}
    }
}
