/*
 * Keeps the guild domain table from Domain_Template.csv. It is keyed by domain id, and Init builds
 * a second index by map id. The map lookups GetDomainByMapID and IsDomainMap only work after Init
 * has run. Each template also turns its four daily resource amounts into a consume-style reward
 * list, which is built lazily.
 */
using System.Collections.Generic;
using TELNERIO.Common.MediumGuildDef;

namespace Data
{
	public class GuildDomainData : DataSource
	{
		private static GuildDomainData _instance;
		/// <summary>
		/// Holds the rows keyed by domain id, as filled by LoadDataSheet. Note that this spelling
		/// differs from _domainMap by one letter.
		/// </summary>
		private Dictionary<ushort, GuildDomainTemplate> _domianMap = new Dictionary<ushort, GuildDomainTemplate>();
		/// <summary>
		/// This is the index by MapID, filled only in Init. It is empty until then.
		/// </summary>
		private Dictionary<ushort, GuildDomainTemplate> _domainMap = new Dictionary<ushort, GuildDomainTemplate>();

		public GuildDomainData()
		{
		}

		public static GuildDomainData Instance()
		{
			if (_instance == null)
			{
				_instance = new GuildDomainData();
			}

			return _instance;
		}

		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/Domain_Template.csv");
		}

		public override void LoadData()
		{
			base.LoadData();
			LoadDataSheet(_domianMap);
		}

		public override void Init()
		{
			base.Init();
			
			foreach(var pair in _domianMap)
			{
				var node = pair.Value;
				// When several domains share a map, the first one met in the dictionary's order
				// wins, and later ones are skipped.
				if (_domainMap.ContainsKey(node.MapID))
				{
					continue;
				}
				
				_domainMap[node.MapID] = node;
			}
		}
		
		public Dictionary<ushort, GuildDomainTemplate> domianMap { get { return _domianMap; } }
		
		public GuildDomainTemplate GetTemplate(ushort templateID, bool isLog = true)
		{
			GuildDomainTemplate ret;
			if (!_domianMap.TryGetValue(templateID, out ret) && isLog)
			{
				Module.Log.Error("GuildDomainData.GetTemplate() no find template:" + templateID);
			}
			return ret;
		}
		
		/// <summary>
		/// 通过地图ID获得领土模板ID
		/// </summary>
		public GuildDomainTemplate GetDomainByMapID(ushort mapID)
		{
			GuildDomainTemplate ret;
			// Unlike GetTemplate, this lookup returns null on a miss without logging.
			_domainMap.TryGetValue(mapID, out ret);
			return ret;
		}
		
		public bool IsDomainMap(ushort mapID)
		{
			return _domainMap.ContainsKey(mapID);
		}
    }
	
	public class GuildDomainTemplate : TELNERIO.Common.MediumGuildDef.MediumGuildDomainTemplate
	{
		/// <summary>
		/// 领土资源类型
		/// </summary>
		public const ushort GUILD_FUND = 0; // 帮贡值
		public const ushort GUILD_WOOD = 1; // 木材
		public const ushort GUILD_MINE = 2; // 矿石
		public const ushort GUILD_JADE = 3; // 玉石
		
		public int PosX;
		public int PosY;
		
		private bool _initDailyReward;
		private List<PublicConsumeInfo> _dailyRewardList;
		
		public GuildDomainTemplate()
		{
		}
		
		public ushort key { get { return this.DomainID; } }

		public List<PublicConsumeInfo> GetDailyRewardList()
		{
			if(!_initDailyReward)
			{
				InitDailyReward();
			}
			
			return _dailyRewardList;
		}

		private void InitDailyReward()
		{
			// The flag is set first, so the list is built once per template.
			_initDailyReward = true;
			
			_dailyRewardList = new List<PublicConsumeInfo>();
			// Entries follow a fixed order of fund, wood, mine and jade. For example, DailyFund
			// 50, DailyWood 0, DailyMine 20 and DailyJade 0 give two entries: type 0 with count
			// 50, and type 2 with count 20.
			InitOneReward(_dailyRewardList, GUILD_FUND, DailyFund);
			InitOneReward(_dailyRewardList, GUILD_WOOD, DailyWood);
			InitOneReward(_dailyRewardList, GUILD_MINE, DailyMine);
			InitOneReward(_dailyRewardList, GUILD_JADE, DailyJade);
		}

		private void InitOneReward(List<PublicConsumeInfo> container, ushort type, int count)
		{
			// A zero count adds no entry. Negative counts are still added.
			if (container == null || count == 0)
			{
				return;
			}
			
			PublicConsumeInfo node = new PublicConsumeInfo();
			node.ConsumeType = type;
			// Resource rewards name no template, so ConsumeTemplateID stays 0.
			node.ConsumeTemplateID = 0;
			node.ConsumeCount = count;
			container.Add(node);
		}
    }
	
}
