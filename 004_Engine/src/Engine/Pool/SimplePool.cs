using System.Collections.Generic;

namespace Engine.Pool
{
	/// <summary>
	/// A free list shared by every instance of T. ToPool resets a pooled object (IPool) and keeps it
	/// once; FromPool hands out the most recently pooled one, or a new one.
	/// </summary>
	public class SimplePool<T> where T : class, new()
	{
		private static readonly List<T> _pool = new List<T>();

		public static T FromPool()
		{
			if (_pool.Count == 0)
			{
				return new T();
			}
			T ret = _pool[_pool.Count - 1];
			_pool.RemoveAt(_pool.Count - 1);
			return ret;
		}

		public static void ToPool(T obj)
		{
			if (obj == null)
			{
				return;
			}
			if (obj is IPool<T>)
			{
				((IPool<T>)obj).Reset();
			}
			else if (obj is IPool)
			{
				((IPool)obj).Reset();
			}
			if (_pool.IndexOf(obj) != -1)
			{
				return;
			}
			_pool.Add(obj);
		}
	}
}
