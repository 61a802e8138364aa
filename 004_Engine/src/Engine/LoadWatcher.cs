/*
 * Collects load listeners and combines their progress into one weighted average.
 */
using System;
using System.Collections.Generic;

namespace Engine{
	public class LoadWatcher
	{
		List<ILoadPercentListener> _data = new List<ILoadPercentListener>();

		public LoadWatcher ()
		{
		}

		/// <summary>
		/// Duplicates are not rejected, so a listener added twice counts twice in the average.
		/// </summary>
		public void PluginLoader(ILoadPercentListener value)
		{
			_data.Add(value);
		}

		public bool Contains(ILoadPercentListener value)
		{
			return _data.Contains(value);
		}

		public void Clear()
		{
			_data.Clear();
		}

		public float GetProgress()
		{
			if(_data.Count == 0)
			{
				// With nothing registered, loading is reported as complete.
				return 1;
			}

			float div = 0;
			float acum = 0;

			foreach(ILoadPercentListener percenter in _data)
			{
				div += percenter.loadWeight;
				acum += percenter.loadWeight * percenter.loadPercent;
			}

			// For example, weights 1 and 3 at percents 0.5 and 1 give (0.5 + 3) / 4 = 0.875.
			return acum / div;
		}
	}
}
