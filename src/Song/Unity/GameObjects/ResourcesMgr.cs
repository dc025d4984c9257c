using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Song.Unity.GameObjects
{
	/// <summary>
	/// Loads resources by path and hands out pooled copies. The pools come from the PreAlloc lists
	/// of every LoadJsonPool component on this object (InitPools); a pool's objects carry its name.
	/// </summary>
	public class ResourcesMgr : SingletonScript<ResourcesMgr>
	{
		private readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		private readonly Dictionary<string, ObjectPool> pools = new Dictionary<string, ObjectPool>();
		private bool poolsBuilt;

		/// <summary>
		/// Loads the resource at path (null and an error if missing); isCache keeps it for later loads.
		/// </summary>
		public T LoadRes<T>(string path, bool isCache) where T : Object
		{
			Object res;
			if (!cache.TryGetValue(path, out res))
			{
				res = Resources.Load<T>(path);
				if (res == null)
				{
					UnityEngine.Debug.LogError("ResourcesMgr: nothing at " + path);
				}
				else if (isCache)
				{
					cache[path] = res;
				}
			}
			return res as T;
		}

		/// <summary>
		/// A new copy of the prefab at path, or null.
		/// </summary>
		public GameObject LoadGo(string path, bool isCache = false)
		{
			GameObject prefab = LoadRes<GameObject>(path, isCache);
			return prefab == null ? null : (GameObject)Instantiate(prefab);
		}

		public GameObject GetObj(string name)
		{
			return GetObj(name, null, false);
		}

		/// <summary>
		/// An object from the pool called name; without such a pool, a new copy of the prefab at path
		/// (or at name when no path is given).
		/// </summary>
		public GameObject GetObj(string name, string path, bool isCache)
		{
			ObjectPool pool;
			if (!string.IsNullOrEmpty(name) && pools.TryGetValue(name, out pool))
			{
				GameObject go = pool.Obtain();
				if (go != null)
				{
					return go;
				}
			}
			return LoadGo(string.IsNullOrEmpty(path) ? name : path, isCache);
		}

		/// <summary>
		/// Puts go back into the pool of its name; an object from no pool is destroyed.
		/// </summary>
		public void ReleaseObj(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			ObjectPool pool;
			if (pools.TryGetValue(go.name, out pool))
			{
				pool.Release(go);
			}
			else
			{
				Destroy(go);
			}
		}

		/// <summary>
		/// Builds and fills one pool per PreAlloc entry (the first entry of a name wins), a frame
		/// each; runs once, later calls end at once.
		/// </summary>
		public IEnumerator InitPools()
		{
			if (poolsBuilt)
			{
				yield break;
			}
			poolsBuilt = true;
			foreach (LoadJsonPool source in GetComponents<LoadJsonPool>())
			{
				foreach (PreAlloc alloc in source.GetJsonData())
				{
					if (pools.ContainsKey(alloc.name))
					{
						continue;
					}
					ObjectPool pool = new GameObject(alloc.name).AddComponent<ObjectPool>();
					pool.transform.SetParent(transform, false);
					pool.goName = alloc.name;
					pool.path = alloc.path;
					pool.size = alloc.preAllocSize;
					pool.isAuto = true;
					pools[alloc.name] = pool;
					pool.InitPool();
					yield return null;
				}
			}
		}
	}
}
