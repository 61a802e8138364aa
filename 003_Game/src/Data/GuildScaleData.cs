/*
 * Keeps the guild scale levels from MediumGuild_Scale.csv, keyed by ScaleLevel, behind a lazily
 * created shared instance. Each level's row gives its member limit, its costs and its gains.
 */
using System.Collections.Generic;

namespace Data
{
	public class GuildScaleData : DataSource
	{
		private static GuildScaleData _instance;
		private Dictionary<ushort, GuildScaleTemplate> _tableData = new Dictionary<ushort, GuildScaleTemplate>();
		
		public GuildScaleData()
		{
		}
		
		public static GuildScaleData Instance()
		{
			if (_instance == null)
			{
				_instance = new GuildScaleData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/MediumGuild_Scale.csv");
		}
		
		public override void LoadData()
		{
			LoadDataSheet(_tableData);
		}
		
		public GuildScaleTemplate GetScaleTemplate(ushort scaleLevel, bool log = true)
		{
			GuildScaleTemplate ret = null;
			_tableData.TryGetValue(scaleLevel, out ret);
			// Set log to false when a miss is expected, as IsFinalScale does.
			if (ret == null && log)
			{
				Module.Log.Error("GuildScaleData.GetScaleTemplate can't find the scale:" + scaleLevel);
			}
			return ret;
		}
		
		public bool IsFinalScale(ushort scaleLevel)
		{
			// A level is final when no row exists for the next level. For example, with levels 1
			// to 5, level 5 checks 6, finds nothing and returns true. A value of 65535 wraps to 0.
			scaleLevel++;
			return GetScaleTemplate(scaleLevel, false) == null;
		}
	}
	
	/// <summary>
	/// This holds one row per scale level, and its public fields are filled from the CSV columns of
	/// the same names.
	/// </summary>
	public class GuildScaleTemplate
	{
		public ushort ScaleLevel;
		public string ScaleName;
		public int MemberCountLimit;
		public int ConsumeSmoney;
		public int ConsumeFund;
		public int GainCredit;
		public int GainContribution;
		public ushort ShopID;
		
		public GuildScaleTemplate()
		{
		}
		
		public ushort key { get { return ScaleLevel; } }
	}
	
}
