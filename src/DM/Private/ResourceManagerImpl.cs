/*
 * Loads assets either from Unity Resources or from asset bundles described by AssetBundleMaster
 * records, caching them per ResourceCacheKey and handing out objects through an InstanceManager. A
 * request path has the form "A|B": A is looked up as a bundle for the current platform, or used as
 * a Resources path, and B names the asset inside that bundle. The Load methods only bring a bundle
 * or prefab into the cache, while the Get methods load if needed and then take an object with
 * InstanceManager.Use. Concurrent async requests for the same bundle hash share one download
 * through waitAsymcActions. Bulk downloads run in a coroutine that keeps at most Parallels loaders
 * running at once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Product.DM.Private
{
	/// <summary>
	/// ResourceManager の実装。
	/// シングルトンでの提供された上でのみ動作可能。
	/// </summary>
	public class ResourceManagerImpl : MonoBehaviour
	{
		/// <summary>
		/// Splits a request path into bundle part and asset part, for example "ui/common|Icon"
		/// gives bundle "ui/common" and asset "Icon".
		/// </summary>
		const char BundleSeparater = '|';
		/// <summary>
		/// Upper bound on AsyncABLoader instances that StartLoadAndSave keeps running at the same
		/// time.
		/// </summary>
		const int Parallels = 3;

		static ResourceManagerImpl instance;

		BundleCacheManager bundleCacheManager = new BundleCacheManager();
		InstanceManager instanceManager = new InstanceManager();
		Coroutine currentRequest;
		/// <summary>
		/// Pending callbacks keyed by bundle hash. A key being present means a download for that
		/// hash is already running, so later requests append their callback instead of starting
		/// another download.
		/// </summary>
		IDictionary<string, WaitAsyncAction> waitAsymcActions = new Dictionary<string, WaitAsyncAction>();
		/// <summary>
		/// Loaders in flight. StartLoadAndSave adds to it, both success and error paths remove from
		/// it, and UnloadCache(All) disposes whatever remains.
		/// </summary>
		List<AsyncABLoader> loadingList = new List<AsyncABLoader>(3);

		public static ResourceManagerImpl Instance {
			get {
				// Unity's overloaded == also reports a destroyed component as null, so a destroyed
				// instance is recreated here on the next access.
				if (instance == null) {
					// NOTE ResourceManager暫定初期化
					var go = new GameObject("ResourceManager");
					// Keeps the manager and its caches alive across scene loads.
					DontDestroyOnLoad(go);
					instance = go.AddComponent<ResourceManagerImpl>();
					instance.instanceManager.Parent = go.transform;
				}
				
				return instance;
			}
		}

        #region for HotFix

        public void LoadAndSaveFile(IList<AssetBundleMaster> assetMasters, Action<string> onFileLoaded)
        {
		    // Only the newest bulk coroutine is held in currentRequest, and that is the one
		    // UnloadCache(All) can stop.
		    currentRequest = StartCoroutine(StartLoadAndSave(assetMasters, onFileLoaded));
        }

        #endregion

		/// <summary>
		/// すべてのBundleを削除する。
		/// </summary>
		public void RemoveAllBundle ()
		{
			// Caches are released and pending downloads stopped before the files are deleted.
			// Directory.GetFiles is not recursive, so subdirectories of AssetDirPath are left in
			// place.
			Instance.UnloadCache(ResourceCacheKey.All);

			var files = Directory.GetFiles(AppConfig.AssetDirPath);
			for (int i = 0; i < files.Length; i++) {
				File.Delete(files[i]);
			}
		}

		/// <summary>
		/// ファイルの読み込みを行う。
		/// </summary>
		/// <param name="path">Path.</param>
        /// <param name="cacheKey">CacheKey.</param>
		public void LoadSync (string path, ResourceCacheKey cacheKey)
		{
			var result = GetSplitPath(path);
			// An empty path, or one starting with the separator, has no bundle part and is
			// rejected.
			if (string.IsNullOrEmpty(result.A)) {
				throw new Exception("asset path not exist in " + path);
			}
			
			// With no master for the current platform, the bundle part is treated as a Resources
			// path instead.
			var master = AssetBundleMaster.Get(result.A, AppConfig.Platform);
			if (master == null) {
				LoadSyncResources<UnityEngine.Object>(result.A, cacheKey);
			} else {
				LoadSyncAB(master, cacheKey);
			}
		}

		/// <summary>
		/// ファイルの非同期読み込みを行う。
		/// </summary>
		/// <param name="path">Path.</param>
        /// <param name="cacheKey">CacheKey.</param>
		/// <param name="onFileLoaded">On file loaded.</param>
		public void LoadAsync (string path, ResourceCacheKey cacheKey, Action<string> onFileLoaded)
		{
			var result = GetSplitPath(path);
			if (string.IsNullOrEmpty(result.A)) {
				throw new Exception("asset path not exist in " + path);
			}
			
			var master = AssetBundleMaster.Get(result.A, AppConfig.Platform);
			if (master == null) {
				LoadAsyncResources<UnityEngine.Object>(result.A, cacheKey, onFileLoaded);
			} else {
				LoadAsyncAB(master, cacheKey, onFileLoaded);
			}
		}

		/// <summary>
		/// ファイルの同期取得を行う。
		/// </summary>
		/// <returns>The sync.</returns>
		/// <param name="path">Path.</param>
		/// <param name="cacheKey">Cache key.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T GetSync<T> (string path, ResourceCacheKey cacheKey) where T : UnityEngine.Object
		{
			var result = GetSplitPath(path);
			if (string.IsNullOrEmpty(result.A)) {
				throw new Exception("asset path not exist in " + path);
			}

			// Unlike LoadSync, the source is chosen by whether an asset part follows the
			// separator, not by the master lookup, so a bundle name given without an asset part
			// goes to Resources.
			if (string.IsNullOrEmpty(result.B)) {
				return GetSyncResources<T>(path, cacheKey);
			} else {
				return GetSyncAB<T>(AssetBundleMaster.Get(result.A, AppConfig.Platform), result.B, cacheKey);
			}
		}

		/// <summary>
		/// ファイルの非同期取得を行う。
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="cacheKey">Cache key.</param>
		/// <param name="onLoad">On load.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void GetAsync<T> (string path, ResourceCacheKey cacheKey, Action<T> onLoad) where T : UnityEngine.Object
		{
			var result = GetSplitPath(path);
			if (string.IsNullOrEmpty(result.A)) {
				throw new Exception("asset path not exist in " + path);
			}

			if (string.IsNullOrEmpty(result.B)) {
				GetAsyncResources(path, cacheKey, onLoad);
			} else {
				GetAsyncAB(AssetBundleMaster.Get(result.A, AppConfig.Platform), result.B, cacheKey, onLoad);
			}
		}

		/// <summary>
		/// 再利用プールに返却を行う。
		/// </summary>
		/// <param name="target">Target.</param>
		public void ReturnRecyclePool (GameObject target)
		{
			// ReferenceEquals catches a real null, and Unity's == catches an object that has
			// already been destroyed.
			if (ReferenceEquals(target, null) || target == null) {
				return;
			}
			instanceManager.Return(target);
		}

		/// <summary>
		/// キャッシュを解除する。
		/// </summary>
		/// <param name="cacheKey">Cache key.</param>
		public void UnloadCache (ResourceCacheKey cacheKey)
		{
			instanceManager.Release(cacheKey);
			bundleCacheManager.Release(cacheKey);

            // For All, the pending async callbacks are also dropped without being invoked, so
            // their callers are never notified.
            if (cacheKey == ResourceCacheKey.All) {
                if (currentRequest != null) {
                    StopCoroutine(currentRequest);
                    currentRequest = null;
                }
                if (waitAsymcActions != null) {
                    waitAsymcActions.Clear();
                }
                for (int i = 0; i < loadingList.Count; i++) {
                    loadingList[i].Dispose();
                }
                loadingList.Clear();
            }
		}

		/// <summary>
		/// テンポラリパスをリセットする
		/// </summary>
		public static void ResetTmpPath ()
		{
			if (Directory.Exists(AppConfig.TmpDirPath)) {
				// Deletes recursively, including every file under the temporary directory.
				Directory.Delete(AppConfig.TmpDirPath, true);
			}
		}

		/// <summary>
		/// Recourceを利用する場合は上記のI|Recourcesとし区切り文字を付けることで判定が可能。
		/// </summary>
		/// <returns>The split path.</returns>
		/// <param name="path">Path.</param>
		public static Tuple<string, string> GetSplitPath (string path)
		{
			// Only the first two parts are used: "a|b" gives ("a","b"), "a" gives ("a",""), and
			// "a|b|c" ignores "c".
			var separated = path.Split(BundleSeparater);
			string p0 = (separated != null && separated.Length > 0) ? separated[0] : string.Empty;
			string p1 = (separated != null && separated.Length > 1) ? separated[1] : string.Empty;
			return Tuple<string, string>.Get(p0, p1);
		}
		
        /// <summary>
        /// Each frame the coroutine refills loadingList from the queue up to Parallels, for example
        /// 5 masters start 3 loaders and then start the remaining 2 as slots free up. Successful
        /// loaders remove themselves, and an error stops all server requests, raises a connection
        /// error and ends the loop.
        /// </summary>
        private IEnumerator StartLoadAndSave(IList<AssetBundleMaster> assetMasters, Action<string> onFileLoaded)
		{
			bool isError = false;
            Action<string> onFileBroken = path => {
                isError = true;
                ProductServerConnection.StopAllRequest();
                CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(ConnectError.FileBroken, null);
            };
            Action<string> onDiskFull = path => {
                isError = true;
                ProductServerConnection.StopAllRequest();
                CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(ConnectError.DiskFull, null);
            };
			
			var waitLoadQueue = new Queue<AssetBundleMaster>(assetMasters);
			while ((waitLoadQueue.Count > 0 || loadingList.Count > 0) && !isError) {
				while (loadingList.Count < Parallels && waitLoadQueue.Count > 0) {
					// The variable is declared before assignment so that the callback can capture
					// it and remove this loader from the list when it finishes.
					AsyncABLoader loader = null;
                    loader = LoadAndSaveFile(waitLoadQueue.Dequeue(), path => {
						loadingList.Remove(loader);
						onFileLoaded.SafeInvoke(path);
                    }, onFileBroken, onDiskFull);
					loadingList.Add(loader);
				}
				if (isError) {
					yield break;
				}
				yield return null;
			}
			// Disposes any loaders still in the list once the loop ends.
			for (int i = 0; i < loadingList.Count; i++) {
				loadingList[i].Dispose();
			}
			loadingList.Clear();
		}
		
		/// <summary>
		/// On error the loader is disposed and removed from loadingList here, and FileBroken and
		/// Unknown both map to onFileBroken. On success the caller's callback is responsible for
		/// removal.
		/// </summary>
		private AsyncABLoader LoadAndSaveFile(AssetBundleMaster assetMaster, Action<string> onFileLoaded, Action<string> onFileBroken, Action<string> onDiskFull)
		{
			var loader = new AsyncABLoader(assetMaster);
			loader.Load(() => {
				onFileLoaded.SafeInvoke(assetMaster.Name);
			}, (status, message) => {
				MyLogger.LogError(message);
				loader.Dispose();
				loadingList.Remove(loader);
				switch (status) {
				case LoadErrorStatus.FileBroken:
					onFileBroken.SafeInvoke(assetMaster.Name);
					break;
				case LoadErrorStatus.DiskFull:
					onDiskFull.SafeInvoke(assetMaster.Name);
					break;
				case LoadErrorStatus.Unknown:
					onFileBroken.SafeInvoke(assetMaster.Name);
					break;
				default:
					// Any other error status throws from inside the loader's error callback.
					throw new NotImplementedException(status + " is not implements.");
				}
			});
			return loader;
		}

		void LoadSyncResources<T> (string path, ResourceCacheKey cacheKey) where T : UnityEngine.Object
		{
			// A prefab already registered under this key and path is not loaded again, and a path
			// Resources cannot find throws.
			if (instanceManager.ExistKey(cacheKey, path)) {
				return;
			}
			var prefab = Resources.Load<T>(path);
			if (prefab == null) {
				throw new Exception("Resources.Load null. " + path);
			}
			instanceManager.AddKey(cacheKey, path, prefab);
		}

		void LoadSyncAB (AssetBundleMaster master, ResourceCacheKey cacheKey)
		{
			if (master == null) {
				throw new Exception("master not found");
			}

			// A non-null bundle means the hash is already available in the cache, so nothing is
			// read from disk.
			var ab = bundleCacheManager.TryGetAndAddKeyIfNeed(cacheKey, master.Hash);
			if (ab != null) {
				return;
			}

			// SyncABLoader reads only a local copy, so a bundle that has not been downloaded yet
			// yields a null Target and throws.
			var loader = new SyncABLoader(master).Load();
			if (loader.Target == null) {
				throw new Exception("LoadSync: AssetBundle not exist local. plz use LoadAsync (" + master.Path + ", " + master.Hash + ")");
			}
			bundleCacheManager.Add(cacheKey, master.Hash, loader.Target);
		}

		/// <summary>
		/// Runs synchronously despite the name: onFileLoaded is invoked before the method returns.
		/// </summary>
		void LoadAsyncResources<T> (string path, ResourceCacheKey cacheKey, Action<string> onFileLoaded) where T : UnityEngine.Object
		{
			if (instanceManager.ExistKey(cacheKey, path)) {
				onFileLoaded.SafeInvoke(path);
				return;
			}
			var prefab = Resources.Load<T>(path);
			if (prefab == null) {
				throw new Exception("Resources.Load null. " + path);
			}
			instanceManager.AddKey(cacheKey, path, prefab);
			onFileLoaded.SafeInvoke(path);
		}

		void LoadAsyncAB (AssetBundleMaster master, ResourceCacheKey cacheKey, Action<string> onFileLoaded)
		{
			if (master == null) {
				throw new Exception("master not found");
			}

			var ab = bundleCacheManager.TryGetAndAddKeyIfNeed(cacheKey, master.Hash);
			if (ab != null) {
				onFileLoaded.SafeInvoke(master.Name);
				return;
			}

			// The first request for a hash starts the download. Later ones only chain onto the
			// multicast delegate and return.
			if (!waitAsymcActions.ContainsKey(master.Hash)) {
				waitAsymcActions.Add(master.Hash, (p) => onFileLoaded.SafeInvoke(p));
			} else {
				waitAsymcActions[master.Hash] += (p) => onFileLoaded.SafeInvoke(p);
				return;
			}

			LoadAndSaveFile(master, (path) => {
				// The bundle may already have been cached by another path in the meantime. If not,
				// the file just saved is opened with SyncABLoader.
				ab = bundleCacheManager.TryGetAndAddKeyIfNeed(cacheKey, master.Hash);
				if (ab == null) {
					var loader = new SyncABLoader(master).Load();
					if (loader.Target == null) {
						throw new Exception("LoadAsync: AssetBundle can not download local. plz check (" + master.Path + ", " + master.Hash + ")");
					}
					bundleCacheManager.Add(cacheKey, master.Hash, loader.Target);
				}
				
				// Every merged callback receives master.Name, and the entry is then removed so
				// that the next request for this hash starts fresh.
				if (waitAsymcActions.ContainsKey(master.Hash)) {
					waitAsymcActions[master.Hash](master.Name);
					waitAsymcActions.Remove(master.Hash);
				}
			}, (path) => {
				// On failure the queued callbacks are discarded without being invoked and only the
				// error event is raised.
				CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(ConnectError.FileBroken, null);
				if (waitAsymcActions.ContainsKey(master.Hash)) {
					waitAsymcActions.Remove(master.Hash);
				}
				currentRequest = null;
			}, (path) => {
				CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(ConnectError.DiskFull, null);
				if (waitAsymcActions.ContainsKey(master.Hash)) {
					waitAsymcActions.Remove(master.Hash);
				}
				currentRequest = null;
			});
		}

		T GetSyncResources<T> (string path, ResourceCacheKey cacheKey) where T : UnityEngine.Object
		{
			if (string.IsNullOrEmpty(path)) {
				throw new Exception("path is empty");
			}
			LoadSyncResources<T>(path, cacheKey);
			return instanceManager.Use<T>(cacheKey, path);
		}

		T GetSyncAB<T> (AssetBundleMaster master, string assetPath, ResourceCacheKey cacheKey) where T : UnityEngine.Object
		{
			if (master == null) {
				throw new Exception("master not found");
			}

			// The bundle hash and asset path are concatenated into the instance key, for example
			// "abc" + "Icon" gives "abcIcon".
			var instKey = master.Hash + assetPath;
			if (!instanceManager.ExistKey(cacheKey, instKey)) {
				// The bundle must already be cached by LoadSync or LoadAsync under this key,
				// otherwise this throws.
				var ab = bundleCacheManager.Get(cacheKey, master.Hash);
				if (ab == null) {
					throw new Exception("Bundle is not exist. " + master.Name);
				}
				var target = ab.LoadAsset<T>(assetPath);
				if (target == null) {
					throw new Exception("Asset is not exist. " + assetPath);
				}
				instanceManager.AddKey(cacheKey, instKey, target);
			}
			return instanceManager.Use<T>(cacheKey, instKey);
		}

		void GetAsyncResources<T> (string path, ResourceCacheKey cacheKey, Action<T> onLoad) where T : UnityEngine.Object
		{
			if (string.IsNullOrEmpty(path)) {
				throw new Exception("path is empty");
			}
			// The object is taken from InstanceManager only after the prefab has been registered.
			LoadAsyncResources<T>(path, cacheKey, (_) => onLoad.SafeInvoke(instanceManager.Use<T>(cacheKey, path)));
		}

		void GetAsyncAB<T> (AssetBundleMaster master, string assetPath, ResourceCacheKey cacheKey, Action<T> onLoad) where T : UnityEngine.Object
		{
			if (master == null) {
				throw new Exception("master not found");
			}

			// GetSyncAB is run inside the load callback, so the asset is extracted only after the
			// bundle has been cached.
			LoadAsyncAB(master, cacheKey, (_) => onLoad.SafeInvoke(GetSyncAB<T>(master, assetPath, cacheKey)));
		}

		/// <summary>
		/// Being a delegate type, it lets waitAsymcActions collect several callbacks for one hash
		/// with +=.
		/// </summary>
		delegate void WaitAsyncAction(string path);
	}
}
