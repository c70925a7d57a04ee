/*
 * Loads rows of m_support_easy_tutorial, keyed by an EasyTutorialType value, into read-only
 * objects that hold a title key and an order number. Get casts the enum to its number for the
 * query and returns null when no row matches. GetList returns all rows, or those picked by an
 * appended SQL clause. Title passes the stored key through Localizer.Localize each time it is
 * read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace Product.DM.Private
{
    /// <summary>
    /// s܂Ղ艻X|[geI
    /// </summary>
    public class SupportEasyTutorialMaster
    {
        /// <summary>
        /// R
        /// </summary>
        public SupportEasyTutorialMaster
        (
            EasyTutorialType   easyTutorialType   ,
            string             title              ,
            int                orderNum              
        )
        {
            this.EasyTutorialType   = easyTutorialType  ;
            // The raw key is kept in the lowercase title property; Title localizes it.
            this.title              = title             ;
                  this.OrderNum     = orderNum          ;
        }
        /// @endcond

        #region DAO
        /// <summary>
        /// ki
        /// </summary>
        /// <returns>XgXg^.(N: X)</returns>
        public static SupportEasyTutorialMaster Get(EasyTutorialType easyTutorialType)
        {
            // 1`DB擾
            string sql = "SELECT * FROM m_support_easy_tutorial WHERE easy_tutorial_type = {0}";
            // The (int) cast makes String.Format write the number. Without it, the enum would be
            // written as its member name and would not match the numeric column.
            sql = String.Format(sql                  , 
                                (int)easyTutorialType );
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);
            // An enum value with no row gives null.
            if (resultSet.Count == 0) return null;

            // 2`DB擾
            var record                        = resultSet[0];
            // easy_tutorial_type is unboxed as Int64 and then cast to EasyTutorialType. That
            // conversion accepts any number, even one that names no member of the enum.
            SupportEasyTutorialMaster supportEasyTutorialMaster =
               new SupportEasyTutorialMaster
               (
                    easyTutorialType:(EasyTutorialType)(Int64)record["easy_tutorial_type"],
                    title:(string)(String)record["title"],
                    orderNum:(int)(Int64)record["order_num"]
               );

            return supportEasyTutorialMaster;
        }
        /// <summary>
        /// ki
        /// </summary>
        /// <param name="condition">:ȊŌǉ</param>
        /// <returns>XgXg^.(N: X)</returns>
        public static List<SupportEasyTutorialMaster> GetList(string condition = null)
        {
            // 1`DB擾
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_support_easy_tutorial";
            }
            else
            {
                // condition is appended unchanged; for example, "ORDER BY order_num" returns the
                // rows sorted by OrderNum.
                sql = string.Format("SELECT * FROM m_support_easy_tutorial {0}", condition);
            }
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);

            // 2`XgɊi[
            var supportEasyTutorialMasterList = new List<SupportEasyTutorialMaster>();
            for(int i = 0,length = resultSet.Count;i < length;i++)
            {
             var record                        = resultSet[i];
             SupportEasyTutorialMaster supportEasyTutorialMaster =
                new SupportEasyTutorialMaster
                (
                     easyTutorialType:(EasyTutorialType)(Int64)record["easy_tutorial_type"],
                     title:(string)(String)record["title"],
                     orderNum:(int)(Int64)record["order_num"]
                );
             supportEasyTutorialMasterList.Add(supportEasyTutorialMaster);
            }

            // When nothing matches, the list is empty rather than null.
            return supportEasyTutorialMasterList;
        }
        #endregion DAO
        /// <summary>
        /// ܂Ղ艻X|[t^[vID
        /// </summary>
        public EasyTutorialType EasyTutorialType   { get; private set;}
        /// <summary>
        /// ^Cg
        /// </summary>
        public string title              { get; private set;}
        public string Title
        {
            get
            {
                // The key is localized on every read, not cached.
                return Localizer.Localize (title);
            }
        }
        /// <summary>
        /// \XȎ
        /// </summary>
        public int OrderNum     { get; private set;}
    }
}
