/*
 * Defines loot codes and loot records: drop kinds, quality and magnitude tiers, a table row
 * describing one drop rule, a dropped item, and a dropped item paired with the role that won it.
 * The three record classes follow the Struct pattern, with a __VHASH__ constant and a tagged
 * __META__ list that versionHash and metaData return.
 */
using System;
using PKit;

namespace TELNERIO.Common.LootDef
{
	public class LootType
	{
		/// <summary>
		/// Codes are grouped as 0 to 2, then 11 and 12, then 20 to 32, leaving 3 to 10 and 13 to 19
		/// unused.
		/// </summary>
		public const int LOOT_TYPE_ITEM = 0;
		public const int LOOT_TYPE_REPUTATION_UP = 1;
		public const int LOOT_TYPE_REPUTATION_DOWN = 2;
		public const int LOOT_TYPE_WORLD_TECH = 11;
		public const int LOOT_TYPE_PET_NPC = 12;
		public const int LOOT_TYPE_MONEY = 20;
		public const int LOOT_TYPE_SMONEY = 21;
		public const int LOOT_TYPE_EXP = 22;
		public const int LOOT_TYPE_PUBLIC_SPELL_EXP = 23;
		public const int LOOT_TYPE_FAME = 24;
		public const int LOOT_TYPE_PET = 25;
		public const int LOOT_TYPE_VIM = 26;
		public const int LOOT_TYPE_VIGOURY = 27;
		public const int LOOT_TYPE_CONTRIBUTION = 28;
		public const int LOOT_TYPE_MG_CREDIT = 29;
		public const int LOOT_TYPE_SUIT_TYPE = 30;

        public const int LOOT_TYPE_FATE = 31; //天命
        public const int LOOT_TYPE_PET_EXP = 32; //宠物经验
	}

	public class LootQuality
	{
		public const int LOOT_QUALITY_NONE = 0;
		public const int LOOT_QUALITY_WORSE = 1;
		public const int LOOT_QUALITY_NORMAL = 2;
		public const int LOOT_QUALITY_BETTER = 3;
		public const int LOOT_QUALITY_BEST = 4;
		/// <summary>
		/// LOOT_QUALITY_NUM is the count of the five tiers 0 to 4 rather than a tier itself, so it
		/// works as an array length or an exclusive upper bound.
		/// </summary>
		public const int LOOT_QUALITY_NUM = 5;
	}

	public class LootMagnitude
	{
		/// <summary>
		/// Each step is ten times the one before, from hundred at 0 to ten million at 5.
		/// </summary>
		public const int LOOT_MAGNITUDE_HUNDRED = 0;
		public const int LOOT_MAGNITUDE_THOUSAND = 1;
		public const int LOOT_MAGNITUDE_TEN_THOUSAND = 2;
		public const int LOOT_MAGNITUDE_HUNDRED_THOUSAND = 3;
		public const int LOOT_MAGNITUDE_MILLION = 4;
		public const int LOOT_MAGNITUDE_TEN_MILLION = 5;
	}

	public class LootTemplateData : Struct
	{
		public const uint __VHASH__ = 1233399741U;

		public uint LootID; //table id
		public UInt16 LootGroup; //1-99 0~65535
		/// <summary>
		/// Inside this class the simple names LootQuality and LootType bind to these UInt16 fields,
		/// so the constant classes with the same names have to be reached through their
		/// namespace-qualified names here.
		/// </summary>
		public UInt16 LootQuality;
		public UInt16 LootType;
		public uint LootConditionID;
		public uint LootResultID; //item template id or pet template or reputation .....
		public uint LootCountMin;
		public uint LootCountMax;
		public UInt16 LootRateLevel; //1-5
		public uint LootRate; //1-100000 表示万分数 
		public UInt16 ItemBindType;
		public UInt16 SystemInfo;

		public static readonly Object[] __META__ = { 
 (byte)14, "LootID", (byte)12, "LootGroup", 
 (byte)12, "LootQuality", (byte)12, "LootType",
 (byte)14, "LootConditionID", (byte)14, "LootResultID",
 (byte)14, "LootCountMin", (byte)14, "LootCountMax", 
 (byte)12, "LootRateLevel", (byte)14, "LootRate",
 (byte)12, "ItemBindType", (byte)12, "SystemInfo" 
				 };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	public class LootItem : Struct
	{
		public const uint __VHASH__ = 457819854U;

		public UInt16 serial_number;
		public UInt16 loot_type;
		public uint item_template_id;
		public UInt16 count;
		public UInt16 item_bind_type;

		public static readonly Object[] __META__ = { 
 (byte)12, "serial_number", (byte)12, "loot_type", 
 (byte)14, "item_template_id", (byte)12, "count",
 (byte)12, "item_bind_type" 
				 };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	};

	//上一个类的拓展
	public class LootItemWithWinner : Struct
	{
		public const uint __VHASH__ = 1015701315U;
		/// <summary>
		/// Embeds a full LootItem, tagged 102 with typeof(LootItem) in __META__, and adds the
		/// winner's role id.
		/// </summary>
		public LootItem loot_item;
		public UInt64 role_id;
		public static readonly Object[] __META__ = { (byte)102, "loot_item", typeof( LootItem ), (byte)16, "role_id" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
}
