using System.Collections.Generic;

namespace Engine.Pool
{
	/// <summary>
	/// A free list shared by every instance of T. ToPool resets a pooled object (IPool) and keeps it
	/// once; FromPool hands out the most recently pooled one, making CREATE_COUNT new ones when empty.
	/// </summary>
	public class SimplePool<T> where T : class, new()
	{
		private static readonly List<T> _pool = new List<T>();

		public static int CREATE_COUNT = 1;

		public static void CreateItem(int count)
		{
			for (int i = 0; i < count; ++i)
			{
				_pool.Add(new T());
			}
		}

		public static T FromPool()
		{
			if (_pool.Count == 0)
			{
				CreateItem(CREATE_COUNT > 0 ? CREATE_COUNT : 1);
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
