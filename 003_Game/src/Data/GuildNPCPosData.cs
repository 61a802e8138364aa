/*
 * Keeps the guild NPC position table from MediumGuild_NpcPosition.csv, keyed by PositionID, behind
 * a lazily created shared instance.
 */
using System.Collections.Generic;
using TELNERIO.Common.MediumGuildDef;

namespace Data
{
	public class GuildNpcPosData : DataSource
	{
		private static GuildNpcPosData _instance;
		private Dictionary<ushort, GuildNpcPosTemplate> _tableData = new Dictionary<ushort, GuildNpcPosTemplate>();
		
		public GuildNpcPosData()
		{
		}
		
		public static GuildNpcPosData Instance()
		{
			if (_instance == null)
			{
				_instance = new GuildNpcPosData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/MediumGuild_NpcPosition.csv");
		}
		
		public override void LoadData()
		{
			base.LoadData();
			LoadDataSheet(_tableData);
		}
		
		public Dictionary<ushort, GuildNpcPosTemplate> GetData()
		{
			// Returns the live dictionary, not a copy.
			return _tableData;
		}
		
		public GuildNpcPosTemplate GetTemplate(ushort templateID, bool isLog = true)
		{
			GuildNpcPosTemplate ret;
			// A miss returns null, and isLog only controls whether the error is written.
			if (!_tableData.TryGetValue(templateID, out ret) && isLog)
			{
				Module.Log.Error("GuildNpcPosData.GetTemplate() no find template:" + templateID);
			}
			return ret;
		}
    }
	
	/// <summary>
	/// This is a thin subclass of the shared position template. Its only addition is the key
	/// property that returns PositionID.
	/// </summary>
	public class GuildNpcPosTemplate : MediumGuildNpcPosTemplate
	{
		public GuildNpcPosTemplate()
		{
		}
		
		public ushort key { get { return this.PositionID; } }
    }
	
}
