/*
 * Keeps the guild NPC table from MediumGuild_Npc.csv, keyed by a uint that packs NpcType above
 * TechLevel. Init groups the rows by NpcType into GuildNpcGroup objects, each indexed by tech
 * level. Queries either scan the whole table or look up the group map. The group map and
 * GetNpcType only have data after Init.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.MediumGuildDef;

namespace Data
{
	public class GuildNpcData : DataSource
	{
		private static GuildNpcData _instance;
		/// <summary>
		/// Each row's key is GuildNpcTemplate.CalKey(NpcType, TechLevel), which is the form
		/// GetGuardBaestTemplate looks up.
		/// </summary>
		private Dictionary<uint, GuildNpcTemplate> _tableData = new Dictionary<uint, GuildNpcTemplate>();
		
		private Dictionary<uint, GuildNpcGroup> _groupData = new Dictionary<uint, GuildNpcGroup>();

		/// <summary>
		/// This one list is reused by GetNpcTemplate. Each call clears it, so a result is only
		/// valid until the next call.
		/// </summary>
		private List<GuildNpcTemplate> _tempNpcTemplateList = new List<GuildNpcTemplate>();
		
		public GuildNpcData()
		{
		}
		
		public static GuildNpcData Instance()
		{
			if (_instance == null)
			{
				_instance = new GuildNpcData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/MediumGuild_Npc.csv");
		}
		
		public override void LoadData()
		{
			base.LoadData();
			LoadDataSheet(_tableData);
		}
		
		public override void Init()
		{
			base.Init();

			GuildNpcGroup group;
			foreach(var pair in _tableData)
			{
				var info = pair.Value;
				if (info == null)
				{
					continue;
				}
				// A group is created the first time its NpcType appears, and later rows of that
				// type are added to it.
				if (!_groupData.TryGetValue(info.NpcType, out group))
				{
					group = new GuildNpcGroup();
					group.npcType = info.NpcType;
					_groupData.Add(info.NpcType, group);
				}

				// A second row with the same NpcType and TechLevel is logged and dropped by the
				// group.
				group.AddGuildNpcTemplate(info);
			}
		}		

		public Dictionary<uint, GuildNpcTemplate> GetData()
		{
			return _tableData;
		}
		
		public Dictionary<uint, GuildNpcGroup> GetGroupData()
		{
			return _groupData;
		}

		/// <summary>
		/// 获得模板
		/// </summary>
		/// <param name="npcType">一级分组</param>
		/// <param name="techLevel">二级分组</param>
		/// <param name="isLog"></param>
		public List<GuildNpcTemplate> GetNpcTemplate(uint npcType, ushort techLevel = 0, bool isLog = true)
		{
			_tempNpcTemplateList.Clear();
			foreach(var pair in _tableData)
			{
				var info = pair.Value;
				if(info == null)
				{
					continue;
				}
				// Guard beast rows never match here. They are reached through
				// GetGuardBaestTemplate or GetGuardBaestType.
				if (info.NpcType == (uint)GuildNpcType.GUARD_BAEST)
				{
					continue;
				}
				
				// The tech level must match exactly, and 0 is the default.
				if (info.TechLevel != techLevel)
				{
					continue;
				}
				
				// npcType acts as a bit mask. For example, with a mask of 6, a row of type 4
				// matches because 4 & 6 = 4. With a mask of 1 it does not match, because 4 & 1 =
				// 0.
				if ((info.NpcType & npcType) != 0)
				{
					_tempNpcTemplateList.Add(info);
				}
			}

			if (_tempNpcTemplateList.Count <= 0 && isLog)
			{
				Module.Log.Error("GuildNpcData.GetNpcTemplate() no find template:" + npcType + "&" + techLevel);
			}
			return _tempNpcTemplateList;
		}
		
		/// <summary>
		/// Scans every row and returns the first whose NpcTemplate equals the id. The dictionary
		/// order decides which row that is if there are duplicates.
		/// </summary>
		public GuildNpcTemplate GetNpcTemplateByID(ushort npcTemplateID, bool isLog = true)
		{
			foreach(var pair in _tableData)
			{
				var info = pair.Value;
				if(info == null)
				{
					continue;
				}
				
				if (info.NpcTemplate == npcTemplateID)
				{
					return info;
				}
			}

			if (isLog)
			{
				Module.Log.Error("GuildNpcData.GetNpcTemplate() no find template.&npcTemplateID:" + npcTemplateID);
			}
			return null;
		}
		
		/// <summary>
		/// 获得npc分组
		/// </summary>
		public GuildNpcGroup GetNpcType(uint npcType, bool isLog = true)
		{
			GuildNpcGroup ret;
			if (!_groupData.TryGetValue(npcType, out ret) && isLog)
			{
				Module.Log.Error("GuildNpcData.GetNpcType() no find npctype:" + npcType);
			}
			return ret;
		}
		
		public GuildNpcTemplate GetGuardBaestTemplate(ushort npcTemplateID, bool isLog = true)
		{
			// The template id goes into the tech level bits, so a guard beast row is found when
			// its TechLevel equals npcTemplateID.
			var key = GuildNpcTemplate.CalKey((uint)GuildNpcType.GUARD_BAEST, npcTemplateID);
			GuildNpcTemplate ret;
			if (!_tableData.TryGetValue(key, out ret) && isLog)
			{
				Module.Log.Error("GuildNpcData.GetGuardBaestTemplate() no find template:" + npcTemplateID);
			}
			return ret;
		}
		
		public GuildNpcGroup GetGuardBaestType(bool isLog = true)
		{
			return GetNpcType((uint)GuildNpcType.GUARD_BAEST, isLog);
		}
    }
	
	public class GuildNpcTemplate : TELNERIO.Common.MediumGuildDef.MediumGuildNpcTemplate
	{
		public GuildNpcTemplate()
		{
		}
		
		public uint key { get { return CalKey(NpcType, TechLevel); } }
		
		public static uint CalKey(uint npcType, ushort techLevel)
		{
			// For example, npcType 2 and techLevel 3 give 131075. Bits of npcType above 15 are
			// lost in the shift.
			return (npcType << 16) | techLevel;
		}
    }

	/// <summary>
	/// 分组，内含N个模板，不同的技能等级
	/// </summary>
	public class GuildNpcGroup
	{
		public uint npcType;

		/// <summary>
		/// This maps tech level to template, for one NpcType only.
		/// </summary>
		private Dictionary<ushort, GuildNpcTemplate> _tableData = new Dictionary<ushort, GuildNpcTemplate>();

		public void AddGuildNpcTemplate(GuildNpcTemplate template, bool isLog = true)
		{
			// The first template added for a tech level is kept, and later ones are rejected.
			if (_tableData.ContainsKey(template.TechLevel))
			{
				if (isLog)
				{
					Module.Log.Error("GuildNpcGroup.AddGuildNpcTemplate() has exist template:" + template.NpcType + "&" + template.TechLevel);
				}
				return;
			}
			_tableData.Add(template.TechLevel, template);
		}

		public GuildNpcTemplate GetNpcTemplate(ushort techLevel = 0, bool isLog = true)
		{
			GuildNpcTemplate ret;
			if (!_tableData.TryGetValue(techLevel, out ret) && isLog)
			{
				Module.Log.Error("GuildNpcGroup.GetNpcTemplate() no find template:" + npcType + "&" + techLevel);
			}
			return ret;
		}
	}
}
