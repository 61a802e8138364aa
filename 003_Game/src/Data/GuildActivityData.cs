/*
 * Keeps the guild activity table from MediumGuild_Activity.csv, keyed by activity id, behind a
 * lazily created shared instance. GuildActivityTemplate adds open-way checks and a reward item
 * list. The list is parsed lazily from a semicolon-separated string.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.MediumGuildDef;

namespace Data
{
	public class GuildActivityData : DataSource
	{
		private static GuildActivityData _instance;
		private Dictionary<ushort, GuildActivityTemplate> _tableData = new Dictionary<ushort, GuildActivityTemplate>();
		
		public GuildActivityData()
		{
		}
		
		public static GuildActivityData Instance()
		{
			if (_instance == null)
			{
				_instance = new GuildActivityData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/MediumGuild_Activity.csv");
		}
		
		public override void LoadData()
		{
			base.LoadData();
			LoadDataSheet(_tableData);
		}
		
		public Dictionary<ushort, GuildActivityTemplate> GetData()
		{
			// Returns the live dictionary, not a copy, so changes made by a caller affect every
			// later lookup.
			return _tableData;
		}
		
		public GuildActivityTemplate GetTemplate(ushort activityID, bool isLog = true)
		{
			GuildActivityTemplate ret;
			// When the id is missing, ret is left as null. Passing isLog as false only silences
			// the error.
			if (!_tableData.TryGetValue(activityID, out ret) && isLog)
			{
				Module.Log.Error("GuildActivityData.GetTemplate() no find template:" + activityID);
			}
			return ret;
		}
    }
	
	public class GuildActivityTemplate : TELNERIO.Common.MediumGuildDef.MediumGuildActivityTemplate
	{
		private bool _initReward;
		private List<ushort> _rewardList;
		
		public GuildActivityTemplate()
		{
		}
		
		public ushort key { get { return this.ActivityID; } }

		public bool IsAutoOpen()
		{
			// OpenWay 1 means auto open and 2 means manual open. Any other value makes both checks
			// false.
			return OpenWay == 1;
		}

		public bool IsManualOpen()
		{
			return OpenWay == 2;
		}

		public List<ushort> GetRewardList()
		{
			if(!_initReward)
			{
				InitRewardList();
			}
			
			return _rewardList;
		}

		private void InitRewardList()
		{
			// The flag is set first, so the string is parsed once, even if some parts fail.
			_initReward = true;
			
			_rewardList = new List<ushort>();
			
			// For "101;0;abc;", 101 is kept and the empty part is skipped. The 0 is dropped. "abc"
			// throws during parsing, is logged, and is skipped, which leaves [101].
			var array = RewardItemID.Split(new char[]{';'});
			foreach(var arrayI in array)
			{
				if (string.IsNullOrEmpty(arrayI))
				{
					continue;
				}
				
				try
				{
					var itemID = ushort.Parse(arrayI);
					if (itemID == 0)
					{
						continue;
					}
					
					_rewardList.Add(itemID);
				}
				catch(Exception ex)
				{
					Module.Log.Error("GuildActivityData.InitRewardList() error:" + ex.Message);
					continue;
				}
			}
		}
	}
}
