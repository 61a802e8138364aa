/*
 * Keeps the dress display table from Dress_Display.csv in a dictionary keyed by ushort, behind a
 * lazily created shared instance. LoadData fills the dictionary, and GetDressDisplay reads from
 * it.
 */
using System.Collections.Generic;

namespace Data
{
	public class DressDisplayData : DataSource
	{
		private static DressDisplayData _instance;
		private Dictionary<ushort, DressDisplay> _tableData = new Dictionary<ushort, DressDisplay>();
		
		public DressDisplayData()
		{
		}
		
		public static DressDisplayData Instance()
		{
			if (_instance == null)
			{
				_instance = new DressDisplayData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/Dress_Display.csv");
		}
		
		public override void LoadData()
		{
			LoadDataSheet(_tableData);
		}
		
		public DressDisplay GetDressDisplay(ushort typeID)
		{
			DressDisplay ret = null;
			_tableData.TryGetValue(typeID, out ret);
			// A missing id is logged and returned as null, so callers must check the result.
			if (ret == null)
			{
				Module.Log.Error("DressDisplayData.GetDressDisplay can't find the dress:" + typeID);
			}
			return ret;
		}
	}
}
