/*
 * Keeps the guild title rows from MediumGuild_Title.csv in a list, behind a lazily created shared
 * instance. Lookups by title level scan the list in order.
 */
using System;
using System.Collections.Generic;

namespace Data
{
	public class GuildTitleData : DataSource
	{
		private static GuildTitleData _instance;
		/// <summary>
		/// Titles are kept in a list rather than a dictionary, so lookups are linear and a
		/// duplicate TitleLevel is not rejected.
		/// </summary>
		private List<GuildTitleTemplate> _tableData = new List<GuildTitleTemplate>();
		
		public GuildTitleData()
		{
		}
		
		public static GuildTitleData Instance()
		{
			if (_instance == null)
			{
				_instance = new GuildTitleData();
			}
			return _instance;
		}
		
		public override void LoadFile()
		{
			base.LoadFile();
			LoadFileImpl("media/Data/MediumGuild_Title.csv");
		}
		
		public override void LoadData()
		{
			LoadDataSheet(_tableData);
		}
		
		public GuildTitleTemplate GetTitleTemplate(ushort titleLevel)
		{
			// Returns the first row whose TitleLevel matches, so among duplicates the earlier one
			// wins. A miss is logged and returns null.
			foreach(var node in _tableData)
			{
				if (node.TitleLevel == titleLevel)
				{
					return node;
				}
			}
			Module.Log.Error("GuildTitleData.GetTitleTemplate can't find the title:" + titleLevel);
			return null;
		}
	}
	
	public class GuildTitleTemplate
	{
		public ushort TitleLevel;
		public string TitleName;
		public ushort TitleType;
		public int ReqCredit;
		public int MemberCountLimit;
		public UInt32 TitleAuthority;
		
		public GuildTitleTemplate()
		{
		}
		
		public ushort key { get { return TitleLevel; } }
	}
	
}
