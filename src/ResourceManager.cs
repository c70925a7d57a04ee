/*
 * Static entry point that forwards loads, lookups and cache releases to
 * ResourceManagerImpl.Instance. It adds guards for null or empty paths and array overloads that
 * loop over single paths. The generic load overloads also fetch the loaded asset once and, for
 * GameObjects, return it to the recycle pool straight away. Every load is tied to a
 * ResourceCacheKey, and UnloadCache later releases by that key.
 */
namespace Product
{
    using Product.DM.Private;

    using System;

	using UnityEngine;
    using UnityEngine.UI;

	public static class ResourceManager
	{
		public static void LoadSync<T>(string[] paths, ResourceCacheKey cacheKey) where T : UnityEngine.Object
		{
			// Paths are handled in order; an empty entry is skipped and does not stop the loop.
			for (int i = 0; i < paths.Length; ++i)
			{
				LoadSync<T>(paths[i], cacheKey);
			}
		}

		public static void LoadSync(string[] paths, ResourceCacheKey cacheKey)
		{
			for (int i = 0; i < paths.Length; ++i)
			{
				LoadSync(paths[i], cacheKey);
			}
		}

		public static void LoadSync<T>(string path, ResourceCacheKey cacheKey) where T : UnityEngine.Object
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			ResourceManagerImpl.Instance.LoadSync(path, cacheKey);

			T obj = ResourceManagerImpl.Instance.GetSync<T>(path, cacheKey);
			// The fetched GameObject is not given to the caller; it goes back to the recycle pool
			// at once.
			if (typeof(T) == typeof(GameObject))
			{
				ReturnRecyclePool(obj as GameObject);
			}
		}

		public static void LoadSync(string path, ResourceCacheKey cacheKey)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			ResourceManagerImpl.Instance.LoadSync(path, cacheKey);
		}

		public static void LoadAsync<T>(string[] paths, ResourceCacheKey cacheKey, Action<string> onFileLoaded) where T : UnityEngine.Object
        {
            for (int i = 0; i < paths.Length; ++i)
            {
                LoadAsync<T>(paths[i], cacheKey, onFileLoaded);
            }
        }

        public static void LoadAsync(string[] paths, ResourceCacheKey cacheKey, Action<string> onFileLoaded)
        {
            for (int i = 0; i < paths.Length; ++i)
            {
                LoadAsync(paths[i], cacheKey, onFileLoaded);
            }
        }

        public static void LoadAsync<T>(string path, ResourceCacheKey cacheKey, Action<string> onFileLoaded) where T : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(path))
            {
                // An empty path still completes: onFileLoaded runs at once with that path, so
                // every entry of an array overload produces one callback.
                onFileLoaded.SafeInvoke(path);
                return;
            }

            ResourceManagerImpl.Instance.LoadAsync(path, cacheKey, (a) => {
                // Runs after the load finishes, so the lookup and the return to the pool happen
                // before onFileLoaded receives the value passed back by the loader.
                T obj = ResourceManagerImpl.Instance.GetSync<T>(path, cacheKey);
                if (typeof(T) == typeof(GameObject))
                {
                    ReturnRecyclePool(obj as GameObject);
                }

                onFileLoaded.SafeInvoke(a);
            });
        }

        public static void LoadAsync(string path, ResourceCacheKey cacheKey, Action<string> onFileLoaded)
        {
            if (string.IsNullOrEmpty(path))
            {
                onFileLoaded.SafeInvoke(path);
                return;
            }

            ResourceManagerImpl.Instance.LoadAsync(path, cacheKey, onFileLoaded);
        }

        public static T GetSync<T>(string path, ResourceCacheKey cacheKey) where T : UnityEngine.Object
        {
            // A null or empty path yields null without calling the implementation.
            if (string.IsNullOrEmpty(path))
			{
                return null;
			}

            return ResourceManagerImpl.Instance.GetSync<T>(path, cacheKey);
        }


        public static void GetAsync<T>(string path, ResourceCacheKey cacheKey, Action<T> onLoad) where T : UnityEngine.Object
        {
            // Unlike the other methods, this one does not check the path before forwarding it.
            ResourceManagerImpl.Instance.GetAsync(path, cacheKey, onLoad);
        }

        public static void ReturnRecyclePool(GameObject target)
        {
            ResourceManagerImpl.Instance.ReturnRecyclePool(target);
        }

        public static void UnloadCache(ResourceCacheKey cacheKey)
        {
            ResourceManagerImpl.Instance.UnloadCache(cacheKey);
        }

		public static string GetBundlePath(string path)
		{
			// Only the A component of the result of GetSplitPath is returned.
			return ResourceManagerImpl.GetSplitPath(path).A;
		}

		public static void RemoveAllBundle()
		{
			ResourceManagerImpl.Instance.RemoveAllBundle();
		}
	}
}
