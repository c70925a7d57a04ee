/*
 * Keeps loaded AssetBundles in a list, each tagged with a ResourceCacheKey that is used as a bit
 * set, so several keys can hold one bundle at once. Lookups go by path, and a bundle counts as
 * held by a key when their bits overlap. Release clears the given bits from every entry. A bundle,
 * together with the objects loaded from it, is unloaded only when none of its bits remain, so it
 * stays loaded while any key still refers to it.
 */
namespace Product.DM.Private
{
	using System.Linq;
	using System.Collections.Generic;

	using UnityEngine;

	internal class BundleCacheManager
	{
		private class CacheBundleInfo
		{
            private CacheBundleInfo(ResourceCacheKey cacheKey, string pathHash, AssetBundle bundle)
			{
				CacheKey = cacheKey;
				Path = pathHash;
				Bundle = bundle;
			}

            public ResourceCacheKey CacheKey { get; set; }
            public string Path { get; set; }
            public AssetBundle Bundle { get; set; }

            public static CacheBundleInfo Get(ResourceCacheKey cacheKey, string path, AssetBundle bundle)
			{
				return new CacheBundleInfo(cacheKey, path, bundle);
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}

				CacheBundleInfo info = obj as CacheBundleInfo;
				if (info == null)
				{
					return false;
				}

				// Equality ignores the bundle; only the key bits and the path count.
				return CacheKey == info.CacheKey && Path == info.Path;
			}

			public override int GetHashCode()
			{
				return CacheKey.GetHashCode() ^ Path.GetHashCode();
			}
        }

        private List<CacheBundleInfo> list = new List<CacheBundleInfo>();

        public BundleCacheManager()
        {
        }

        /// <summary>
        /// Matches entries that share any bit with key, not only equal keys; for example key 0b011
        /// matches entries tagged 0b001 or 0b110.
        /// </summary>
        private IEnumerable<CacheBundleInfo> this[ResourceCacheKey key]
        {
            get
            {
                return list.Where(info => (info.CacheKey & key) != 0);
            }
        }

        private CacheBundleInfo this[string path]
        {
            get
            {
                // Only the first entry with this path is returned, even if Add has stored another
                // one under key bits that do not overlap.
                return list.FirstOrDefault(info => info.Path == path);
            }
        }

		public AssetBundle Get(ResourceCacheKey cacheKey, string path)
		{
			CacheBundleInfo info = this[path];
			if (info == null)
			{
				return null;
			}

			// Returns null when the loaded bundle holds none of the requested bits.
			return (info.CacheKey & cacheKey) != 0 ? info.Bundle : null;
		}

        public AssetBundle TryGetAndAddKeyIfNeed(ResourceCacheKey cacheKey, string path)
        {
            CacheBundleInfo info = this[path];
            if (info == null)
            {
                return null;
            }

            // Adds the caller's bits to the existing entry, so the bundle stays loaded until those
            // bits are released as well.
            AddKey(cacheKey, path);

            return info.Bundle;
        }

        public void Add(ResourceCacheKey cacheKey, string path, AssetBundle bundle)
        {
            // Skips only when an entry with this path already shares a bit with cacheKey; the
            // bundle passed in is then not stored.
            if (Contains(cacheKey, path))
            {
                return;
            }

            list.Add(CacheBundleInfo.Get(cacheKey, path, bundle));
        }

        public void Release(ResourceCacheKey cacheKey)
        {
			// Iterates backwards so that RemoveAt does not shift entries that have not been
			// visited yet.
			for (int i = list.Count - 1; 0 <= i; --i)
			{
				CacheBundleInfo info = list[i];

                if ((info.CacheKey & cacheKey) != 0)
                {
                    // Example: an entry tagged 0b101 released with 0b001 keeps 0b100 and its
                    // bundle; releasing 0b100 later leaves 0, and the bundle is unloaded.
                    info.CacheKey &= ~cacheKey;
                }

				if (info.CacheKey == 0)
				{
					info.Bundle.Unload(true);
					list.RemoveAt(i);
				}
			}
        }

        private bool AddKey(ResourceCacheKey cacheKey, string path)
        {
            CacheBundleInfo info = this[path];
            // Expects an entry to exist for path; TryGetAndAddKeyIfNeed checks for one first.
            if ((info.CacheKey & cacheKey) != 0)
            {
                return false;
            }

            info.CacheKey |= cacheKey;
            return true;
        }

        // cacheKey指定でpath存在チェック
        private bool Contains(ResourceCacheKey cacheKey, string path)
        {
            return this[cacheKey].FirstOrDefault(info => info.Path == path) != null;
        }

        // path指定でpath存在チェック
        private bool Contains(string path)
        {
            return this[path] != null;
        }
    }
}
