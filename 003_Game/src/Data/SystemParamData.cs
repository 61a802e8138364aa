/*
 * Keeps the system parameter table from Public_SystemParameter.csv, keyed by ushort id, behind a
 * lazily created shared instance. Each row holds one value per language. GetSystemParamValue picks
 * the value for GameConfig.LANG, and the open checks treat any nonzero value as switched on.
 */
using System.Collections.Generic;
using Module;

namespace Data
{
	/// <summary>
	/// 系统参数模板的隐射
	/// </summary>
	public class SystemParamData : DataSource
	{
		/// <summary>
		/// These are the parameter ids read by IsSystemOpenByMonthCard and IsItemCombatFormula2.
		/// </summary>
		private const ushort FUNC_SHOP_ONLY_VIP = 29;
		private const ushort FUNC_ITEM_COMBAT_FORMULA = 30;
		private static SystemParamData _instance = null;
		private Dictionary<ushort, SystemParamTemplate> _tableData = new Dictionary<ushort, SystemParamTemplate>();
		
		public SystemParamData()
		{
		}
		
		public static SystemParamData Instance()
		{
			if (_instance == null)
			{
				_instance = new SystemParamData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/Public_SystemParameter.csv");
		}
		
		public override void LoadData()
		{
			LoadDataSheet(_tableData);
		}
		
		public SystemParamTemplate GetSystemParam(ushort id)
		{
			SystemParamTemplate ret = null;
			_tableData.TryGetValue(id, out ret);
			if (ret == null)
			{
				Log.Error("SystemParamData.GetSystemParam can't find the template:" + id);
				return null;
			}
			return ret;
		}
		
		/// <summary>
		/// 判断功能是否开启
		/// </summary>
		public bool IsSystemOpen(ushort id)
		{
			// A missing parameter gives 0, so it counts as closed.
			return GetSystemParamValue(id) != 0;
		}
		
		public bool IsSystemOpenByMonthCard()
		{
			return GetSystemParamValue(FUNC_SHOP_ONLY_VIP) != 0;
		}
		
		public bool IsItemCombatFormula2()
		{
			return GetSystemParamValue(FUNC_ITEM_COMBAT_FORMULA) != 0;
		}
		
		public int GetSystemParamValue(ushort id)
		{
			SystemParamTemplate info = GetSystemParam(id);
			if (info == null)
			{
				// A missing row has already been logged by GetSystemParam, so the fallback here is
				// just 0.
				return 0;
			}
			// The zhCN column is used for "zhCN" and the vt column for "vt".
			if (GameConfig.LANG == "zhCN")
			{
				return info.zhCN;
			}
			else if (GameConfig.LANG == "vt")
			{
				return info.vt;
			}
			else
			{
				// Any other language is logged and then falls through to the zhCN value below.
				Log.Error("SystemParamData.IsSystemOpen unknown lang:" + GameConfig.LANG);
			}
			return info.zhCN;
		}
	}
}
