/*
 * Reads the m_version table, whose rows hold only a version number, into read-only VersionMaster
 * objects. Get(version) returns an object only when a row with exactly that number exists, so it
 * works as a presence check that gives null otherwise. GetList returns every stored version, or
 * those chosen by an appended SQL clause, as a list that may be empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace Product.DM.Private
{
    /// <summary>
    /// s吳̃o[W.Version^Ŏ؂肷.
    /// </summary>
    public class VersionMaster
    {
        /// <summary>
        /// R
        /// </summary>
        public VersionMaster
        (
            int        version          
        )
        {
            this.Version          = version         ;
                  }
        /// @endcond

        #region DAO
        /// <summary>
        /// ki
        /// </summary>
        /// <returns>XgXg^.(N: X)</returns>
        public static VersionMaster Get(int version)
        {
            // 1`DB擾
            string sql = "SELECT * FROM m_version WHERE version = {0}";
            // Get(3) runs "SELECT * FROM m_version WHERE version = 3".
            sql = String.Format(sql                  , 
                                version );
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);
            // A version number that is not stored gives null.
            if (resultSet.Count == 0) return null;

            // 2`DB擾
            var record                        = resultSet[0];
            // Because the row was matched on the argument, the returned Version equals the number
            // passed in.
            VersionMaster versionMaster =
               new VersionMaster
               (
                    version:(int)(Int64)record["version"]
               );

            return versionMaster;
        }
        /// <summary>
        /// ki
        /// </summary>
        /// <param name="condition">:ȊŌǉ</param>
        /// <returns>XgXg^.(N: X)</returns>
        public static List<VersionMaster> GetList(string condition = null)
        {
            // 1`DB擾
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_version";
            }
            else
            {
                // condition is appended unchanged; "ORDER BY version DESC" puts the highest
                // version first.
                sql = string.Format("SELECT * FROM m_version {0}", condition);
            }
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);

            // 2`XgɊi[
            var versionMasterList = new List<VersionMaster>();
            for(int i = 0,length = resultSet.Count;i < length;i++)
            {
             var record                        = resultSet[i];
             VersionMaster versionMaster =
                new VersionMaster
                (
                     version:(int)(Int64)record["version"]
                );
             versionMasterList.Add(versionMaster);
            }

            // An empty table gives an empty list, never null.
            return versionMasterList;
        }
        #endregion DAO
        /// <summary>
        /// o[W
        /// </summary>
        public int Version          { get; private set;}
    }
}
