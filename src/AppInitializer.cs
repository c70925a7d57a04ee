/*
 * Drives app startup. Initialize wires the connection error handler and plugins, then
 * OpenMasterData asks the server for the master version and compares it with the local SQLite DB.
 * On a match it opens the DB; otherwise it downloads a fresh file and checks again. The caller's
 * callback runs only after a DB whose version matches the server has been opened, and write
 * failures go to the connection error event instead. GetAssetBundleDownloader lists this
 * platform's bundles whose hash-named file is missing, and AssetBundleDownloader reports progress
 * while ResourceManagerImpl fetches them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Product.DM;
using Product.DM.Private;

namespace Product
{
    /// <summary>
    /// 起動時の初期化処理を行う
    /// </summary>
    public static class AppInitializer
    {
        /// <summary>
        /// Ios用のディスク容量が足りない際のエラーコード
        /// </summary>
        private const int ErrorHandleDiskFull = 39;

        /// <summary>
        /// Android用のディスク容量が足りない際のエラーコード
        /// </summary>
        private const int ErrorDiskFull = 112;

        /// <summary>
        /// マスターデータが存在するかどうか
        /// </summary>
        public static bool HasMasterData
        {
            get
            {
                return File.Exists(AppConfig.DbPath);
            }
        }

        /// <summary>
        /// 初期化処理
        /// マスターDB取得などの非同期処理が完了していてもReadyの表示まで時間が空いてしまうので
        /// コールバックを持つ
        /// </summary>
        /// <param name="callback"></param>
        public static void Initialize(Action callback)
        {
            // The error handler is registered first so failures from the version check and
            // download below reach Game.Instance.
            CommonConnectionEventDM.Setup(Game.Instance.OnConnectionError);
            ResourceManagerImpl.ResetTmpPath();
            ToastPluginDM.Initialize();
            FoxPluginDM.Initialize();
            FoxPluginDM.TrackSession();
            // The callback and AppParameter.Reset run only after the master DB is open; if writing
            // the downloaded file fails they are not reached.
            OpenMasterData(() =>
            {
                callback.SafeInvoke();
                AppParameter.Reset();
            });
            // Called after OpenMasterData returns rather than inside its callback, so it does not
            // wait for the DB to be opened.
            Product.DM.Private.DataStore.Reset();
        }

        /// <summary>
        /// 再開時の処理
        /// </summary>
        public static void OnResume()
        {
            FoxPluginDM.TrackSession();
        }

        /// <summary>
        /// Asks the server for the master version and passes true to callback when the local DB
        /// reports the same version; otherwise it calls SqliteDB.RemoveAll and passes false.
        /// </summary>
        private static void CheckRecentMasterData(Action<bool> callback)
        {
            ProductServerConnection.ApiCall<MasterVersionRequest, MasterVersionResponse>(new MasterVersionRequest(), (res) =>
            {
                AppConfig.ServerAppVersion = res.AppVersion;
                // Switching into review mode happens at most once: after IsReview is set, the
                // repeated request skips this branch, so the recursion ends after one extra call.
                if (!AppConfig.IsReview && res.IsReview)
                {
                    // レビュー時にはレビューデータを利用する
                    AppConfig.IsReview = res.IsReview;
                    DataStore.Reset();
                    CheckRecentMasterData(callback);
                    return;
                }

                int version = -1;

                try
                {
                    version = SqliteDB.GetVersion();
                }
                catch (Exception)
                {
                    // DBが存在しないかファイルが壊れている = まだバージョン差異を確認して削除していない
                }

                // -1 stands for an unreadable DB. Example: server 12 and local 12 gives true;
                // local 11 or an unreadable file (-1) removes the DB and gives false.
                if (version == res.Version)
                {
                    // 最新
                    callback.Invoke(true);
                }
                else
                {
                    // バージョン入れ違い
                    // 古いバージョン（新バージョンのDBが存在する間に古いバージョンでセッションダウンせずアプリ起動した時）
                    SqliteDB.RemoveAll();
                    callback.Invoke(false);
                }
            });
        }

        /// <summary>
        /// マスターデータを開く
        /// </summary>
        public static void OpenMasterData(Action openEndCallback)
        {
            CheckRecentMasterData((isLatestVersion) =>
            {
                if (isLatestVersion)
                {
                    SqliteDB.Open();
                    openEndCallback.Invoke();
                }
                else
                {
                    // On a mismatch, the file named by AppConfig.DbApiFileName is fetched as raw
                    // bytes and written over AppConfig.DbPath.
                    ProductServerConnection.WebStaticCall<WebRequestData, byte[]>(new WebRequestData(AppConfig.DbApiFileName), res =>
                    {
                        try
                        {
                            File.WriteAllBytes(AppConfig.DbPath, res);
                        }
                        catch (Exception ex)
                        {
                            // Only the low 16 bits of the HRESULT are compared against the two
                            // disk-full codes declared above; every other write failure is
                            // reported as FileBroken, and returning leaves openEndCallback
                            // uncalled.
                            int error = System.Runtime.InteropServices.Marshal.GetHRForException(ex) & 0xffff;
                            if (error == ErrorHandleDiskFull || error == ErrorDiskFull)
                            {
                                CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(ConnectError.DiskFull, null);
                            }
                            else
                            {
                                CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(ConnectError.FileBroken, null);
                            }

                            return;
                        }

                        // Re-enters the whole check so the freshly written file is opened only
                        // after its version matches the server.
                        OpenMasterData(openEndCallback);
                    }); // DBファイル取得APIを叩く
                }
            });
        }

        /// <summary>
        /// アセットバンドルダウンロード量確認
        /// </summary>
        /// <returns></returns>
        public static AssetBundleDownloader GetAssetBundleDownloader()
        {
            var downloadAssetList = new List<AssetBundleMaster>();
            string condition = String.Format("WHERE platform = {0}", (int)AppConfig.Platform);
            foreach (var model in AssetBundleMaster.GetList(condition))
            {
                // A bundle counts as downloaded when a file named by its Hash exists under
                // AssetDirPath; the file contents are not checked.
                if (!File.Exists(Path.Combine(AppConfig.AssetDirPath, model.Hash)))
                {
                    downloadAssetList.Add(model);
                }
            }

            return new AssetBundleDownloader(downloadAssetList);
        }

        /// <summary>
        /// 強制リスタート
        /// </summary>
        public static void Restart()
        {
            CommonConnectionEventDM.Setup(null);
            DMPollingManager.Reset();
            ShopMoneyDM.Restart();
            StoryDM.ResetMasterCache();
            MissionDM.ResetMasterCache();
        }

        /// <summary>
        /// Tracks one batch: DownloadAssetList is fixed at construction, and CompleteList grows by
        /// one entry per finished file.
        /// </summary>
        public class AssetBundleDownloader
        {
            public AssetBundleDownloader(List<AssetBundleMaster> downloadAssetList)
            {
                DownloadAssetList = downloadAssetList;
                CompleteList = new List<string>();
            }

            public List<AssetBundleMaster> DownloadAssetList { get; private set; }
            public List<string> CompleteList { get; private set; }

            public bool IsComplete
            {
                get
                {
                    // Completion is by count only, so an empty batch is complete at once (0 == 0).
                    return DownloadAssetList.Count == CompleteList.Count;
                }
            }

            public void Start(Action<int, int> progressHandler, Action completeHandler)
            {
                // Progress is reported once before any work, for example (0, 5) for five pending
                // bundles, so the caller can draw an initial state.
                progressHandler.Invoke(CompleteList.Count, DownloadAssetList.Count);
                if (IsComplete)
                {
                    completeHandler.Invoke();
                    return;
                }

                // アセットバンドル取得
                ResourceManagerImpl.Instance.LoadAndSaveFile(
                    DownloadAssetList,
                    (str) =>
                    {
                        CompleteList.Add(str);
                        progressHandler.Invoke(CompleteList.Count, DownloadAssetList.Count);
                        if (IsComplete)
                        {
                            completeHandler.Invoke();
                        }
                    });
            }
        }
    }
}
