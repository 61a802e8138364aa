using System;
using System.Collections.Generic;
using UnityEngine;

namespace Engine
{
	/// <summary>
	/// A private clock: each Update measures the time since the previous one. RefreshAllTime restarts
	/// every clock, so time spent in a step switch is not counted.
	/// </summary>
	public class GameTime
	{
		private static readonly List<WeakReference<GameTime>> _all = new List<WeakReference<GameTime>>();

		private float _last;
		private float _deltaTime;

		public GameTime()
		{
			ResetTime();
			lock (_all)
			{
				_all.Add(new WeakReference<GameTime>(this));
			}
		}

		public float deltaTime
		{
			get { return _deltaTime; }
		}

		public void Update()
		{
			float now = Time.time;
			_deltaTime = now - _last;
			_last = now;
		}

		public void ResetTime()
		{
			_last = Time.time;
			_deltaTime = 0f;
		}

		public static void RefreshAllTime()
		{
			lock (_all)
			{
				GameTime t;
				_all.RemoveAll(r => !r.TryGetTarget(out t));
				foreach (var r in _all)
				{
					if (r.TryGetTarget(out t))
					{
						t.ResetTime();
					}
				}
			}
		}
	}
}
