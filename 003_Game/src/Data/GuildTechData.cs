/*
 * Keeps the guild technology table from MediumGuild_Technology.csv, keyed by a packed tech id and
 * level. Init groups the rows by TechnologyID into GuildTechGroup objects. It then sorts each
 * group by level and records the highest level. Per-level resource costs are turned into a consume
 * list lazily on each template.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.MediumGuildDef;

namespace Data
{
	public class GuildTechData : DataSource
	{
		private static GuildTechData _instance;
		
		/// <summary>
		/// Keys come from GuildTechTemplate.CalKey, with the id in the high byte and the level in
		/// the low byte.
		/// </summary>
		private Dictionary<ushort, GuildTechTemplate> _tableData = new Dictionary<ushort, GuildTechTemplate>();
		
		// 按技能ID分组
		private Dictionary<ushort, GuildTechGroup> _groupDataArray = new Dictionary<ushort, GuildTechGroup>();
		
		public GuildTechData()
		{
		}
		
		public static GuildTechData Instance()
		{
			if (_instance == null)
			{
				_instance = new GuildTechData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/MediumGuild_Technology.csv");
		}
		
		/// <summary>
		/// 加载模块下的所有数据模板
		/// </summary>
		public override void LoadData()
		{
			base.LoadData();
			LoadDataSheet(_tableData);
		}
		
		public override void Init()
		{
			base.Init();
			
			GuildTechGroup group;
			foreach(var pair in _tableData)
			{
				var info = pair.Value;
				if (info == null)
				{
					continue;
				}
				// Name, icon and effect type are copied from the first row met for each id. Later
				// rows of that id are only added as levels.
				if(!_groupDataArray.TryGetValue(info.TechnologyID, out group))
				{
					group = new GuildTechGroup();
					group.techID = info.TechnologyID;
					group.techName = info.Name;
					group.techIcon = info.Icon;
					group.techEffectType = info.TechnologyEffectType;
					_groupDataArray.Add(info.TechnologyID, group);
				}
				group.AddLevelTemplate(info);
			}

			// Groups are sorted only after every row has been added, so the sort sees all levels.
			foreach(var pair in _groupDataArray)
			{
				group = pair.Value;
				if (group == null)
				{
					continue;
				}
				group.Init();
			}
		}

		/// <summary>
		/// 获得本模块所有数据
		/// </summary>
		public Dictionary<ushort, GuildTechTemplate> GetData()
		{
			return _tableData;
		}

		public Dictionary<ushort, GuildTechGroup> GetGroupData()
		{
			return _groupDataArray;
		}

		/// <summary>
		/// 获得指定模板
		/// </summary>
		public GuildTechTemplate GetTemplate(ushort techID, ushort level, bool isLog = true)
		{
			var key = GuildTechTemplate.CalKey(techID, level);
			GuildTechTemplate ret;
			// A miss returns null, and isLog only controls the error message.
			if (!_tableData.TryGetValue(key, out ret) && isLog)
			{
				Module.Log.Error("GuildTechData.GetTemplate() no find template.id & level:" + techID+ "&" + level);
			}
			return ret;
		}
		
		public GuildTechGroup GetGroup(ushort techID, bool isLog = true)
		{
			GuildTechGroup ret;
			if (!_groupDataArray.TryGetValue(techID, out ret) && isLog)
			{
				Module.Log.Error("GuildTechData.GetGroup() no find group:" + techID);
			}
			return ret;
		}
    }
	
	public class GuildTechTemplate
	{
		/// <summary>
		/// 升级需要的资源类型
		/// </summary>
		public const ushort CONSUME_TYPE_WOOD = 1;
		public const ushort CONSUME_TYPE_MINE = 2;
		public const ushort CONSUME_TYPE_JADE = 3;
		
		public ushort TechnologyID;
		public string Name;
		public ushort TechnologyLevel;
		public ushort PreTechnologyID;
		public ushort PreTechnologyLevel;
		public ushort ReqScaleLevel;
		public ushort TechnologyEffectType;
		public uint TechnologyEffectValue;
		public int LevelUpExp;
		public int LevelUpMoney;
		public int LevelUpResource1;
		public int LevelUpResource2;
		public int LevelUpResource3;
		public string Disc;
		public string Icon;
		
		private bool _initConsume;
		private List<PublicConsumeInfo> _consumeList;
		
		public GuildTechTemplate()
		{
		}
		
		public ushort key { get { return CalKey(TechnologyID, TechnologyLevel); } }
		
		public static ushort CalKey(ushort id, ushort level)
		{
			// For example, id 3 and level 7 give 3 × 256 + 7 = 775. Ids and levels must both stay
			// below 256, or keys overlap or lose bits.
			return (ushort)((id << 8) | level);
		}

		public List<PublicConsumeInfo> GetConsumeList()
		{
			if(!_initConsume)
			{
				// The list is built once, and the same instance is returned on each later call.
				InitConsuemList();
			}
			
			return _consumeList;
		}

		private void InitConsuemList()
		{
			if(_initConsume)
			{
				return;
			}
			
			_initConsume = true;
			_consumeList = new List<PublicConsumeInfo>();
			
			// Zero amounts are left out, so a level that costs only mine gives a single entry of
			// type 2.
			if(LevelUpResource1 != 0)
			{
				AddConsuem(CONSUME_TYPE_WOOD, LevelUpResource1);
			}
			if(LevelUpResource2 != 0)
			{
				AddConsuem(CONSUME_TYPE_MINE, LevelUpResource2);
			}
			if(LevelUpResource3 != 0)
			{
				AddConsuem(CONSUME_TYPE_JADE, LevelUpResource3);
			}
		}

		private void AddConsuem(ushort type, int count)
		{
			PublicConsumeInfo consume = new PublicConsumeInfo();
			consume.ConsumeType = type;
			consume.ConsumeCount = count;
			
			_consumeList.Add(consume);
		}
    }

	/// <summary>
	/// 帮派技能分组
	/// </summary>
	public class GuildTechGroup
	{
		public ushort techID;
		public string techName;
		public string techIcon;
		public ushort maxLevel;
		public ushort techEffectType;
		
		private List<GuildTechTemplate> _levelList = new List<GuildTechTemplate>();

		/// <summary>
		/// Looks up by list position, not by matching TechnologyLevel. After Init sorts the list,
		/// position equals level only when the levels run without gaps from 0.
		/// </summary>
		public GuildTechTemplate GetLevelTemplate(ushort level, bool log = true)
		{
			// 数据填写错误
			if (level < 0 || level >= _levelList.Count)
			{
				if (log)
				{
					Module.Log.Error("GuildTechGroup.GetLevelTemplate() no find template:" + level);
				}
				return null;
			}
			
			// 数据填写错误
			if (_levelList[level].TechnologyLevel != level && log)
			{
				Module.Log.Error(string.Format("GuildTechGroup.GetLevelTemplate() is error template:{0},error template level:{1})", level, _levelList[level].TechnologyLevel));
			}
			return _levelList[level];
		}
		
		public void AddLevelTemplate(GuildTechTemplate info)
		{
			if (info == null)
			{
				return;
			}
			_levelList.Add(info);
		}
		
		/// <summary>
		/// Must run after every level has been added. It orders levels ascending and sets maxLevel
		/// from the last entry.
		/// </summary>
		public void Init()
		{
			_levelList.Sort((a, b) => {
					// The ushort values are promoted to int, so the subtraction gives a correct
					// sign without overflow.
					return a.TechnologyLevel - b.TechnologyLevel;
				});
			
			var last = _levelList[_levelList.Count - 1];
			if (last != null)
			{
				maxLevel = last.TechnologyLevel; 
			}
		}
    }
	
}
