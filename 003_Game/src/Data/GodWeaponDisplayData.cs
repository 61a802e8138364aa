/*
 * Keeps the display table for god weapons from GodWeapon_Display.csv, behind a lazily created
 * shared instance. Each row is found by a key that packs type, id and level into one uint using
 * GodWeaponDisplay.CalKey.
 */
using System;
using System.Collections.Generic;
using Module;

namespace Data
{
	public class GodWeaponDisplayData : DataSource
	{
		private Dictionary<uint, GodWeaponDisplay> _tableData = new Dictionary<uint, GodWeaponDisplay>();
		
		public GodWeaponDisplayData()
		{
		}
		
		private static GodWeaponDisplayData _instance = null;
		
		public static GodWeaponDisplayData Instance()
		{
			if (_instance == null)
			{
				_instance = new GodWeaponDisplayData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/GodWeapon_Display.csv");
		}
		
		public override void LoadData()
		{
			LoadDataSheet(_tableData);
		}
		
		/// <param name="type">1 法宝，2 神武</param>
		/// <param name="id">神武的ID</param>
		/// <param name="level">神武的等阶</param>
		public GodWeaponDisplay GetGodWeaponDisplay(ushort type, ushort id, ushort level)
		{
			GodWeaponDisplay ret = null;
			// The key is type shifted left 26, OR level shifted left 16, OR id. For example, type
			// 2, level 3 and id 5 give 134217728 + 196608 + 5 = 134414341. Level has only bits 16
			// to 25, so it must stay below 1024 to keep keys apart.
			UInt32 key = GodWeaponDisplay.CalKey(type, id, level);
			_tableData.TryGetValue(key, out ret);
			if (ret == null)
			{
				Log.Error(string.Format("GodWeaponDisplayData.GetGodWeaponDisplay can't find the template: {0}, {1}, {2}", type, id, level));
			}
			return ret;
		}
	}
}
