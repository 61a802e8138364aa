using System.Collections.Generic;
using UnityEngine;

namespace Engine.Pool
{
	/// <summary>
	/// Pooled components on game objects kept under one parent: FromPool clones the prefab (or makes a
	/// bare object when there is none), ToPool resets the item and keeps it, hidden, for reuse.
	/// </summary>
	public class GameObjectPool<T> where T : Component, IPool
	{
		private readonly GameObject _prefab;
		private readonly GameObject _parent;
		private readonly List<T> _pool = new List<T>();

		public GameObjectPool(GameObject prefab, GameObject parent)
		{
			_prefab = prefab;
			_parent = parent;
		}

		public T FromPool()
		{
			if (_pool.Count > 0)
			{
				T ret = _pool[_pool.Count - 1];
				_pool.RemoveAt(_pool.Count - 1);
				ret.gameObject.SetActive(true);
				return ret;
			}
			GameObject go = _prefab != null ? (GameObject)Object.Instantiate(_prefab) : new GameObject(typeof(T).Name);
			// The clone stands at the root, active (a template is saved hidden), until it is
			// parented: its item wakes (Awake) there, even under a page that is hidden.
			go.SetActive(true);
			T item = go.GetComponent<T>();
			if (item == null)
			{
				item = go.AddComponent<T>();
			}
			if (_parent != null)
			{
				go.transform.parent = _parent.transform;
			}
			return item;
		}

		public void ToPool(T item)
		{
			if (item == null || _pool.Contains(item))
			{
				return;
			}
			item.Reset();
			item.gameObject.SetActive(false);
			_pool.Add(item);
		}
	}
}
