/*
 * Pooled data for one yesterday-award row, keyed by id. It holds the display text, the remaining
 * count, the reward item ids and the two purchase prices, where a price of 0 hides that button.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
	public class YesterdayAwardItemData : SimplePool<YesterdayAwardItemData>, IListItemDataListener
	{
		public ushort id = 0;
		public string icon = string.Empty;
		public string name = string.Empty;
		public int remain = 0;
		public List<ushort> rewaord = new List<ushort>();
		public int consumeMoney = 0;
		public int consumeSMoney = 0;
		public YesterdayAwardItemData()
		{
		}

		public YesterdayAwardItemData Reset()
		{
			id = 0;
			icon = string.Empty;
			name = string.Empty;
			remain = 0;
			// Clear empties the list but keeps the same list instance, so a pooled object reuses
			// its storage.
			rewaord.Clear();
			consumeMoney = 0;
			consumeSMoney = 0;
			return this;
		}

		public bool IsUserDataEqual(object data)
		{
			return id == (ushort)data;
		}

		public void ToPool()
		{
			SimplePool<YesterdayAwardItemData>.ToPool(this);
		}
	}
}
