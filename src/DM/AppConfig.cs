/*
 * Holds process-wide mutable settings and derives every environment-specific value from two of
 * them, Env and IsReview. The URL getters switch on Env and pick a path segment from IsReview. The
 * folder getters build a per-environment directory under Application.persistentDataPath and create
 * the data, asset and tmp subfolders each time they are read. Nothing is cached, so assigning Env
 * or IsReview at runtime changes every later URL and path. Set them before the first path is read,
 * or files end up split across two environment folders.
 */
using UnityEngine;
using Product.DM;
using System.IO;

namespace Product.DM
{
    /// <summary>
    /// アプリ設定.
    /// </summary>
    public static class AppConfig
    {
        /// <summary>WebStaticのTimeOut秒（URL取得時）</summary>
        public static int WebStaticTimeOutSec = 30;

        /// <summary>API のTimeOut秒</summary>
        public static int ApiTimeOutSec = 5;

        /// <summary>API最大リトライ数</summary>
        public static int ApiMaxRetryCount = 3;

        /// <summary>API最大リトライ時間（ここまではビジー画面を表示しない）</summary>
        public static int ApiMaxRetryTime = 90;

        /// <summary>環境</summary>
        public static EnvEnum Env = EnvEnum.prod;

        /// <summary>
        /// Selects between two URL segments, two folder names and the two DebugVassalsName values;
        /// it is read on every getter call, not once.
        /// </summary>
        public static bool IsReview = false;
       
        /// <summary>接続通信時間</summary>
        public static int ServerConnectionTimeout = 5000;

        /// <summary>
        /// Runs once before the first access to any AppConfig member, so ServerAppVersion starts
        /// out equal to AppConst.AppVersion until something assigns it.
        /// </summary>
        static AppConfig()
        {
            ServerAppVersion = AppConst.AppVersion;
        }

        /// <summary>サーバーのアプリバージョン.</summary>
        public static string ServerAppVersion { get; set; }

        public static string DebugVassalsName
        {
            get
            {
                // The local and supportVer branches of ApiUrl and StaticUrl go through this
                // getter; the alpha and prod branches of ApiUrl write the same two-way choice
                // inline.
                return IsReview ? "review" : "app";
            }
        }
        /// <summary>
        /// APIのURL.
        /// </summary>
        public static string ApiUrl
        {
            get
            {
                // Every case returns, so control reaches the throw only for an Env value outside
                // the five declared members, such as an integer cast to EnvEnum.
                switch (Env)
                {
                    case EnvEnum.local:
                        return string.Format("http://127.0.0.1/{0}/api/", DebugVassalsName);

                    case EnvEnum.test:
                        // string.Format with no arguments returns the format text unchanged, so
                        // the test URL ignores IsReview.
                        return string.Format("http://127.0.0.1/test/api/");

                    case EnvEnum.supportVer:
                        return string.Format("http://10.33.251.157/{0}/api/", DebugVassalsName);

                    case EnvEnum.alpha:
                        return string.Format("https://alpha-api.game.example/{0}/api/", IsReview ? "review" : "app");

                    case EnvEnum.prod:
                        return string.Format("https://api.game.example/{0}/api/", IsReview ? "review" : "app");
                }
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Staticのコンテンツダウンロードで使用する。
        /// {0}の箇所にコンテンツのcontenJsonで取得した、contents.output/{0}の書式のパスの取得が可能。
        /// </summary>
        public static string StaticUrl
        {
            get
            {
                // Same shape as ApiUrl, but alpha and prod pick download folders whose names
                // differ per environment as well as per IsReview, giving four distinct roots
                // there.
                switch (Env)
                {
                    case EnvEnum.local:
                        return string.Format("http://127.0.0.1/{0}/static/", DebugVassalsName);

                    case EnvEnum.test:
                        return string.Format("http://127.0.0.1/test/static/");

                    case EnvEnum.supportVer:
                        return string.Format("http://10.33.251.157/{0}/static/", DebugVassalsName);

                    case EnvEnum.alpha:
                        return string.Format("https://download.game.example/{0}/", IsReview ? "alpha_review" : "alpha");

                    case EnvEnum.prod:
                        return string.Format("https://download.game.example/{0}/", IsReview ? "real_review" : "real");
                }
                throw new System.NotSupportedException();
            }
        }


        /// <summary>
        /// プラットフォーム取得用.
        /// </summary>
        public static Platform Platform
        {
            get
            {
                // Fixed value; it does not look at the device or build target the code runs on.
                return Platform.Android;
            }
        }
        // =====================================================
        // データベースに関連するフォルダのパス
        // =====================================================
        /// <summary>
        /// 環境ごとのベースディレクトリのパス
        /// </summary>
        private static string BaseDir
        {
            get
            {
                // Enum member names become folder names through ToString, so renaming an EnvEnum
                // member moves the stored data. Example: Env alpha gives persistentDataPath/alpha,
                // and IsReview true appends a fixed suffix to that folder name.
                if (IsReview)
                {
                    return Path.Combine(Application.persistentDataPath, Env + ".review");
                }
                else
                {
                    return Path.Combine(Application.persistentDataPath, Env.ToString());
                }
            }
        }

        /// <summary>
        /// データフォルダのパス
        /// </summary>
        public static string DataDir
        {
            get
            {
                // Creating the folders here lets callers write into the returned path straight
                // away; the existence check runs on every read.
                InitDir();
                return Path.Combine(BaseDir, "data");
            }
        }
        /// <summary>
        /// データベースファイル名（API）
        /// </summary>
        public static string DbApiFileName
        {
            get
            {
                // Only a file name; unlike DbPath it is not joined with a folder here.
                return "client_master.db";
            }
        }

        /// <summary>
        /// WebClientがDLしたデータベースファイルのパス
        /// </summary>
        public static string DbPath
        {
            get
            {
                // Going through DataDir rather than BaseDir makes sure the data folder exists
                // before the database path is handed out.
                return Path.Combine(AppConfig.DataDir, "master.db");
            }
        }

        /// <summary>
        /// アセットのパス
        /// </summary>
        public static string AssetDirPath
        {
            get
            {
                InitDir();
                return Path.Combine(BaseDir, "asset");
            }
        }

        /// <summary>
        /// Like DataDir and AssetDirPath, reading it creates all three subfolders, not only tmp.
        /// </summary>
        public static string TmpDirPath
        {
            get
            {
                InitDir();
                return Path.Combine(BaseDir, "tmp");
            }
        }

        /// <summary>
        /// Crash Appkey.
        /// </summary>
        public static string CrashAndLogAppKey
        {
            get
            {
                // Only prod gets its own key; every other environment shares the second one.
                if(Env == EnvEnum.prod)
                {
                    return "YOUR_PROD_CRASH_APP_KEY";
                }
                else
                {
                    return "YOUR_DEV_CRASH_APP_KEY";
                }
            }
        }

        /// <summary>
        /// Crash URL
        /// </summary>
        public static string CrashAndLogUrl
        {
            get
            {
                // Both branches return the same endpoint, so the value does not depend on Env.
                if (Env == EnvEnum.prod)
                {
                    return "http://api-logncrash.cloud.toast.com";
                }
                else
                {
                    return "http://api-logncrash.cloud.toast.com";
                }
            }
        }
        
        /// <summary>
        /// ディレクトリの作成
        /// </summary>
        private static void InitDir()
        {
            // BaseDir is evaluated three times here, each time from the current Env and IsReview.
            // Directory.CreateDirectory also creates missing parent folders, so the environment
            // folder itself appears on first use.
            string[] path = new string[] { Path.Combine(BaseDir, "data"), Path.Combine(BaseDir, "asset"), Path.Combine(BaseDir, "tmp") };
            for (int i = 0; i < path.Length; ++i)
            {
                if (!Directory.Exists(path[i]))
                {
                    Directory.CreateDirectory(path[i]);
                }
            }
        }

        /// <summary>
        /// 環境
        /// </summary>
        public enum EnvEnum
        {
            /// <summary>
            /// ローカル
            /// </summary>
            local,
            /// <summary>
            /// テスト
            /// </summary>
            test,
            /// <summary>
            /// サポート用バージョン
            /// </summary>
            supportVer,
            /// <summary>
            /// アルファ版バージョン
            /// </summary>
            alpha,
            /// <summary>
            /// リリース
            /// </summary>
            prod
        }
    }
}
