using System.Collections.Generic;
#if (UNITY_STANDALONE || UNITY_EDITOR || UNITY_IOS || UNITY_ANDROID)
using UnityEngine;
#endif
#if (UNITY_WEBPLAYER || UNITY_WEBGL || UNITY_WINRT)
using StreamWriter = System.IO.StreamWriter;
using File = System.IO.File;
#endif

namespace Product.DM.Private
{
    public class ParameterMaster
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParameterMaster(
            string paramKey,
            string param,
            ParamType paramType)
        {
            ParamKey = paramKey;
            Param = param;
            ParamType = paramType;
        }

        public static ParameterMaster Get(string paramKey)
        {
            string sql = "SELECT * FROM m_parameter WHERE param_key = \"{0}\"";
            sql = string.Format(sql, paramKey == null ? null : paramKey.Replace("\"", "\"\""));
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);
            if (queryAll.Count == 0) return null;

            Dictionary<string, object> r = queryAll[0];
            var master = new ParameterMaster(
                (string)r["param_key"],
                (string)r["param"],
                (ParamType)(int)(long)r["param_type"]);
            return master;
        }

        public static List<ParameterMaster> GetList(string condition = null)
        {
            string sql = string.Empty;
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_parameter";
            }
            else
            {
                sql = string.Format("SELECT * FROM m_parameter {0}", condition);
            }
            List<Dictionary<string, object>> queryAll = SqliteDB.Get("default").ExecuteQuery(sql);

            var l = new List<ParameterMaster>();
            var c = queryAll.Count;
            for (int i = 0; i < c; i++)
            {
                Dictionary<string, object> r = queryAll[i];
                l.Add(new ParameterMaster(
                    (string)r["param_key"],
                    (string)r["param"],
                    (ParamType)(int)(long)r["param_type"]));
            }
            return l;
        }

        /// <summary>パラメータキー</summary>
        public string ParamKey { get; private set; }
        /// <summary>データ</summary>
        public string Param { get; private set; }
        /// <summary>パラメータタイプ</summary>
        public ParamType ParamType { get; private set; }
    }
}
