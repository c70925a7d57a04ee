/*
 * Hands out loaded assets per exact key and path, pooling clones for GameObjects. Each CacheInfo
 * keeps the original asset. For a GameObject, Use gives out a free clone from the pool or
 * instantiates a new one, and Return deactivates a clone so it can be reused. Other asset types
 * are handed out as the shared original. Clones are matched by their stored GetHashCode value.
 * Release destroys every clone of each entry whose key overlaps the released bits, so lookups
 * match keys exactly but releases match them by shared bits.
 */
namespace Product.DM.Private
{
    using System;
	using System.Linq;
	using System.Collections.Generic;

	using UnityEngine;

	internal class InstanceManager
	{
		private class CacheInfo
		{
			private List<InstanceInfo> instanceList = new List<InstanceInfo>();

            private CacheInfo(ResourceCacheKey cacheKey, string path, UnityEngine.Object original)
			{
				CacheKey = cacheKey;
				Path = path;
				Original = original;

				OriginalHash = original.GetHashCode();
			}

            public string Path { get; private set; }
			public ResourceCacheKey CacheKey { get; private set; }

			private UnityEngine.Object Original { get; set; }
			private int OriginalHash { get; set; }

            private bool IsNeedInstantiate
            {
                get
                {
                    // Only objects of exactly the GameObject type are pooled; any other type is
                    // returned as the shared original.
                    return Original.GetType() == typeof(GameObject);
                }
            }

            public static CacheInfo Get(ResourceCacheKey cacheKey, string path, UnityEngine.Object original)
			{
				return new CacheInfo(cacheKey, path, original);
			}

			public UnityEngine.Object Use()
			{
                if (!IsNeedInstantiate)
                {
                    return Original;
                }

				InstanceInfo info;
				UnityEngine.GameObject obj;

				// A new clone is made when every pooled clone is in use, which includes an empty
				// pool, because All is true for an empty list.
				if (instanceList.All(i => i.IsUse))
				{
					obj = UnityEngine.Object.Instantiate(Original) as UnityEngine.GameObject;
					info = InstanceInfo.Get(obj);
					instanceList.Add(info);
				}
				else
				{
					info = instanceList.FirstOrDefault(i => !i.IsUse);
					obj = info.Object;
				}

				info.IsUse = true;
				// Reused clones were deactivated on Return, so they are activated again here; new
				// clones are activated too.
				info.Object.SetActive(true);

				return obj;
			}

			public void Return(UnityEngine.GameObject target)
			{
				// Clones are found by the GetHashCode value stored for them, not by reference; an
				// object with no match is left untouched.
				int hash = target.GetHashCode();

				var info = instanceList.Find(i => i.ObjectHash == hash);
				if (info != null)
				{
					info.IsUse = false;
					info.Object.SetActive(false);
				}
			}

			public void Release()
			{
				// Destroys clones both in use and idle; the original asset is not destroyed here.
				instanceList.ForEach(info => { UnityEngine.Object.Destroy(info.Object); });
				instanceList.Clear();
			}

			public bool Contains(UnityEngine.GameObject target)
			{
                // Entries for other asset types have no clones, so they never claim a returned
                // object.
                if (!IsNeedInstantiate)
                {
                    return false;
                }

				int hash = target.GetHashCode();

				return instanceList.Any(i => i.ObjectHash == hash);
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}

				CacheInfo info = obj as CacheInfo;
				if (info == null)
				{
					return false;
				}

				return Path == info.Path && CacheKey == info.CacheKey;
			}

			public override int GetHashCode()
			{
				return Path.GetHashCode() ^ CacheKey.GetHashCode();
			}
		}

		private class InstanceInfo
		{
            private InstanceInfo(UnityEngine.GameObject refObject)
			{
				Object = refObject;
				ObjectHash = refObject.GetHashCode();
				IsUse = false;
			}

			public UnityEngine.GameObject Object { get; private set; }
			public int ObjectHash { get; private set; }
			public bool IsUse { get; set; }

            public static InstanceInfo Get(UnityEngine.GameObject refObject)
			{
				return new InstanceInfo(refObject);
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}

				InstanceInfo info = obj as InstanceInfo;
				if (info == null)
				{
					return false;
				}

				return ObjectHash == info.ObjectHash;
			}

			public override int GetHashCode()
			{
				return ObjectHash;
			}
		}

		private List<CacheInfo> cacheKeyList = new List<CacheInfo>();

		public InstanceManager()
		{
		}

		public Transform Parent { get; set; }

		public bool ExistKey(ResourceCacheKey key, string path)
		{
			// Needs an exact key and path match; a key that only shares some bits does not count.
			return cacheKeyList.Any(info => info.CacheKey == key && info.Path == path);
		}

        public void AddKey(ResourceCacheKey key, string path, UnityEngine.Object original)
		{
			CacheInfo info = CacheInfo.Get(key, path, original);
			// Contains uses CacheInfo.Equals, so a second AddKey with the same key and path keeps
			// the first original and ignores the new one.
			if (cacheKeyList.Contains(info))
			{
				return;
			}

			cacheKeyList.Add(info);
		}

		public T Use<T>(ResourceCacheKey key, string path) where T : UnityEngine.Object
		{
			CacheInfo info = Get(key, path);
			if (info == null)
			{
				return null;
			}

			// Yields null when the object handed out is not a T.
			return info.Use() as T;
		}

		public void Return(UnityEngine.GameObject target)
		{
			for (int i = 0; i < cacheKeyList.Count; ++i)
			{
				CacheInfo info = cacheKeyList[i];
				// The first entry whose pool holds the object takes it back and parents it under
				// Parent; an object that belongs to no pool is destroyed instead.
				if (info.Contains(target))
				{
					info.Return(target);
					target.transform.SetParent(Parent);
					return;
				}
			}

			GameObject.Destroy(target);
		}

		public void Release(ResourceCacheKey cacheKey)
		{
			for (int i = cacheKeyList.Count - 1; 0 <= i; --i)
			{
				CacheInfo info = cacheKeyList[i];
				// Removes every entry that shares any bit with cacheKey and destroys all of its
				// clones, including ones still in use.
				if ((info.CacheKey & cacheKey) != 0)
				{
					info.Release();
					cacheKeyList.RemoveAt(i);
				}
			}
		}

		private CacheInfo Get(ResourceCacheKey key, string path)
		{
			return cacheKeyList.Where(info => info.Path == path && info.CacheKey == key).FirstOrDefault();
		}
	}
}
