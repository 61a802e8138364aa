/*
 * Keeps the areas a group is inside sorted by level, highest first, and passes the top area, or
 * null when none remain, to every callback whenever entering or leaving changes the top.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Ark
{
	/// <summary>
	/// 表示一个TriggerArea的组合。
	/// 如果一个Group有回调通知，在全局唯一一个Trigger的状态发生变化时会进行回调。
	/// </summary>	
	public partial class TriggerAreaGroup
	{
		public delegate void OnChange(TriggerArea area);

		private TriggerArea _top;
		private List<OnChange> _callbacks = new List<OnChange>();
		private List<TriggerArea> _areas = new List<TriggerArea>(32);

		public void OnTriggerEnter(TriggerArea area)
		{
			if (area == null) { return; }
			SwitchCurrent(area);
			if (_areas.IndexOf(area) >= 0) { return; }

			int i = 0;
			// Inserts before the first area whose level is not higher, so ties put the newest
			// first: levels [5,3] plus a new 3 give [5,new 3,3].
			for (; i < _areas.Count; ++i)
			{
				if (area.level >= _areas[i].level)
				{
					_areas.Insert(i, area);
					break;
				}
			}

			if (i >= _areas.Count)
			{
				_areas.Add(area);
			}

			if (i == 0)
			{
				SaveTop();
				Notify();
			}
		}

		public void OnTriggerExit(TriggerArea area)
		{
			if (area == null) { return; }
			if (!_areas.Remove(area)) { return; }
			if (_top == area)
			{
				SaveTop();
				Notify();
			}
		}

		private void SaveTop()
		{
			if (_areas.Count <= 0)
			{
				_top = null;
				return;
			}
			_top = _areas[0];
		}

		public void Notify()
		{
			if (_callbacks.Count <= 0) { return; }
			foreach (var cb in _callbacks)
			{
				cb(_top);
			}
		}
	}
}
