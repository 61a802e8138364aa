using System.Collections.Generic;

namespace Data
{
	/// <summary>
	/// Keeps the god weapon production recipes from GodWeapon_Product.csv, behind a lazily created
	/// shared instance. It finds each recipe by the same packed key of type, id and level that
	/// GodWeaponProductTemplate.CalKey builds.
	/// </summary>
	public class GodWeaponProductData : DataSource
	{
		public const int START = 1;
		public const int SPELL = 2; // 咒术
		private static GodWeaponProductData _instance;
		private Dictionary<uint, GodWeaponProductTemplate> _tableData = new Dictionary<uint, GodWeaponProductTemplate>();
		
		public GodWeaponProductData()
		{}
		
		static GodWeaponProductData()
		{}
		
		public static GodWeaponProductData Instance()
		{
			if (_instance == null)
			{
				_instance = new GodWeaponProductData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/GodWeapon_Product.csv");
		}
		
		public override void LoadData()
		{
			LoadDataSheet(_tableData);
		}
		
		/// <summary>
		/// Pass log as false to probe for a recipe that may not exist. A miss still returns null,
		/// but without writing an error.
		/// </summary>
		public GodWeaponProductTemplate GetProductTemplate(ushort type, ushort id, ushort level, bool log = true)
		{
			// The key packs type into bits 26 and up, level into bits 16 to 25 and id into the low
			// 16 bits. For example, type 1, level 0 and id 7 give 67108871.
			uint key = GodWeaponProductTemplate.CalKey(type, id, level);
			GodWeaponProductTemplate ret = null;
			_tableData.TryGetValue(key, out ret);
			if (ret == null && log)
			{
				Module.Log.Error(string.Format("GodWeaponProductData.GetProductTemplate can't find the template:{0}, {1}, {2}", type, id, level));
			}
			return ret;
		}
	}
}
