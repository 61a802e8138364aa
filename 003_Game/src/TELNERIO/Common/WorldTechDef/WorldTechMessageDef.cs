/*
 * Defines world tech constants and integer codes for effects, conditions, triggers, tech types,
 * donation choices and donation results. It also defines the PKit.Struct records that carry a
 * tech's static template, its progress and its activation archive. Progress records nest other
 * records: WTechDataEx embeds one WTechData, and WTechInst holds a list of ArchiveNode. The
 * __META__ entries for nested fields take an extra typeof element, so a table is not a strict run
 * of tag/name pairs. A nested record is tagged 102 and a list is written as 111 followed by 102;
 * scalar tags follow the field type (12 ushort, 13 int, 14 uint, 16 ulong, 31 string).
 */
using System.Collections.Generic;
using PKit;

namespace TELNERIO.Common.WorldTechDef
{
	/// <summary>
	/// Groups three uint constants, 12, 60 and 10, which are reached as _.WTechBranchCount and so
	/// on.
	/// </summary>
	public class @_
	{
		/// <summary>
		/// Declared uint, so comparing it with the ushort WorldTechBranch widens the ushort without
		/// loss.
		/// </summary>
		public const uint WTechBranchCount = 12;
		public const uint REQUEST_WTECH_DEVELOP_INTERVAL = 60;
		public const uint WTECH_DONATION_LEVEL_MIN = 10;
	}
    // 世界事件技术作用效果类型
	public class EffectType
	{
		/// <summary>
		/// Code 3 has no name; the listed codes run from 1 to 2 and from 4 to 25.
		/// </summary>
		public const int PLAYER_LEVEL_MAX = 1;
		public const int MAGIC_SLOT_COUNT_MAX = 2;
		public const int CRAFT_SPELL_LEVEL_MAX = 4;
		public const int PRANA_EXCUTE_COUNT_MAX = 5;
		public const int COPY_FUNCTION = 6;
		public const int LQUEST_LOOP_COUNT_MAX = 7;
		public const int LQUEST_EXP_RATE = 8;
		public const int LQUEST_MONEY_RATE = 9;
		public const int EXP_RATE = 10;
		public const int MONEY_RATE = 11;
		public const int FAME_RATE = 12;
		public const int EF_REGEN_RATE = 13;
		public const int PRANA_EFFECT_RATE = 14;
		public const int SHOP_SELL_RATE = 15;
		public const int OPEN_SCENE = 16;
		public const int OPEN_QUEST = 17;
		public const int VIGOUR_VIM_RATE = 18;
		public const int SPELL_PUBLIC_RATE = 19;
		public const int JUSTICE_RATE = 20;
		public const int CRAFT_SPELL_EXP_RATE = 21;
		public const int JUSTICE_PLAYER_COUNT = 22;
		public const int EVIL_PLAYER_COUNT = 23;
		public const int JUSTICE_QUEST_COUNT_MAX = 24;
		public const int EVIL_QUEST_COUNT_MAX = 25;
	}

	public class WTechConditionType
	{
		/// <summary>
		/// Codes run from 1 to 6 with no zero entry, so a default value of 0 matches none of them.
		/// </summary>
		public const int CON_TYPE_LEVEL_PLAYER_COUNT = 1;
		public const int CON_TYPE_SPELL_LEVEL_PLAYER_COUNT = 2;
		public const int CON_TYPE_NPC_KILLED_COUNT = 3;
		public const int CON_TYPE_QUEST_FINISHED_COUNT = 4;
		public const int CON_TYPE_SKILL_USED_COUNT = 5;
		public const int CON_TYPE_SOCIAL_PLAYER_COUNT = 6;
	}

	public class WTechTriggerType
	{
		/// <summary>
		/// Only 0, 1, 3, 4 and 7 to 10 are named; 2, 5 and 6 have no constant.
		/// </summary>
		public const int INVALID = 0;
		public const int PLAYER_REACH_LEVEL = 1;
		public const int PLAYER_SPELL_REACH_LEVEL = 3;
		public const int PLAYER_LEARN_SKILL = 4;
		public const int REACH_JUSTICE_FACTION_LEVEL = 7;
		public const int REACH_EVIL_FACTION_LEVEL = 8;
		public const int REACH_SPELL_TYPE_LEVEL = 9;
		public const int PLAYER_ADD_PET = 10;
	}

	public class WTechType
	{
		public const int INVALID = 0;
		public const int HEARSAY = 1;
		public const int TECH = 2;
		/// <summary>
		/// MAX is one above TECH, the highest real type.
		/// </summary>
		public const int MAX = 3;
	}

	public class WTechSubBranch
	{
		public const int INVALID = 0;
		/// <summary>
		/// Only INVALID and MAX are defined, so no named sub-branch value lies between them.
		/// </summary>
		public const int MAX = 1;
	}

	public class DonationItemChoiceType
	{
		public const int INVALID = 0;
		/// <summary>
		/// CHOICE_1 to CHOICE_4 match in number the four DonationItemID/DonationItemCount pairs in
		/// WTechTemplate.
		/// </summary>
		public const int CHOICE_1 = 1;
		public const int CHOICE_2 = 2;
		public const int CHOICE_3 = 3;
		public const int CHOICE_4 = 4;
	}

	public class WTechDonationResultCode
	{
		/// <summary>
		/// SUCCESS is 0 and every failure code is non-zero, so a zero check separates success from
		/// the six failure codes.
		/// </summary>
		public const int SUCCESS = 0;
		public const int FAIL_OVER_DONATION_MAX = 1;
		public const int FAIL_NO_ENOUGH_ITEM = 2;
		public const int FAIL_NOT_DEVELOP_TECH = 3;
		public const int FAIL_HAS_DEVELOPPED = 4;
		public const int FAIL_UNACTIVATED = 5;
		public const int FAIL_LEVEL_LIMIT = 6;
	}

	/// <summary>
	/// The template fields come in numbered groups: three prerequisite IDs, three activation
	/// type/ID/count triples and four donation item/count pairs. Adding a slot means adding the
	/// fields and their __META__ entries at the same position.
	/// </summary>
	public class WTechTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0x7DEA260F;

		public ushort WorldTechID;
		/// <summary>
		/// The five string fields (the three text fields, WorldTechEffectID and WorldTechICON) all
		/// carry tag 31.
		/// </summary>
		public string WorldTechName;
		public string WorldTechIntro;
		public string WorldTechDesc;
		public ushort WorldTechType;
		public ushort WorldTechBranch;
		public ushort WorldTechSubBranch;
		public ushort WorldTechGroup;
		public ushort GroupSequence;
		public ushort ActivationLevel;
		public ushort PreWorldTechID1;
		public ushort PreWorldTechID2;
		public ushort PreWorldTechID3;
		public ushort ActivationType1;
		/// <summary>
		/// Activation and donation IDs are uint, while their counts are ushort, which caps each
		/// count at 65535.
		/// </summary>
		public uint ActivationID1;
		public ushort ActivationCount1;
		public ushort ActivationType2;
		public uint ActivationID2;
		public ushort ActivationCount2;
		public ushort ActivationType3;
		public uint ActivationID3;
		public ushort ActivationCount3;
		public ushort TriggerType;
		public uint TriggerID;
		public ushort TriggerValue;
		public uint DonationItemID1;
		public ushort DonationItemCount1;
		public uint DonationItemID2;
		public ushort DonationItemCount2;
		public uint DonationItemID3;
		public ushort DonationItemCount3;
		public uint DonationItemID4;
		public ushort DonationItemCount4;
		public uint WorldTechExpMax;
		public ushort DayAutoDonation;
		public ushort ActivateRatioBase;
		public ushort ActivateRatioChangeValue;
		public ushort WorldTechEffectType;
		/// <summary>
		/// WorldTechEffectID is a string, unlike the numeric IDs elsewhere in this template, while
		/// WorldTechEffectValue stays uint.
		/// </summary>
		public string WorldTechEffectID;
		public uint WorldTechEffectValue;
		public ushort WorldTechTriggerCount;
		public uint RewardSMoney;
		public uint RewardFame;
		public ushort InformID;
		public string WorldTechICON;
		
		public static readonly object[] __META__ = new object[] {
			(byte)12, "WorldTechID",
			(byte)31, "WorldTechName",
			(byte)31, "WorldTechIntro",
			(byte)31, "WorldTechDesc",
			(byte)12, "WorldTechType",
			(byte)12, "WorldTechBranch",
			(byte)12, "WorldTechSubBranch",
			(byte)12, "WorldTechGroup",
			(byte)12, "GroupSequence",
			(byte)12, "ActivationLevel",
			(byte)12, "PreWorldTechID1",
			(byte)12, "PreWorldTechID2",
			(byte)12, "PreWorldTechID3",
			(byte)12, "ActivationType1",
			(byte)14, "ActivationID1",
			(byte)12, "ActivationCount1",
			(byte)12, "ActivationType2",
			(byte)14, "ActivationID2",
			(byte)12, "ActivationCount2",
			(byte)12, "ActivationType3",
			(byte)14, "ActivationID3",
			(byte)12, "ActivationCount3",
			(byte)12, "TriggerType",
			(byte)14, "TriggerID",
			(byte)12, "TriggerValue",
			(byte)14, "DonationItemID1",
			(byte)12, "DonationItemCount1",
			(byte)14, "DonationItemID2",
			(byte)12, "DonationItemCount2",
			(byte)14, "DonationItemID3",
			(byte)12, "DonationItemCount3",
			(byte)14, "DonationItemID4",
			(byte)12, "DonationItemCount4",
			(byte)14, "WorldTechExpMax",
			(byte)12, "DayAutoDonation",
			(byte)12, "ActivateRatioBase",
			(byte)12, "ActivateRatioChangeValue",
			(byte)12, "WorldTechEffectType",
			(byte)31, "WorldTechEffectID",
			(byte)14, "WorldTechEffectValue",
			(byte)12, "WorldTechTriggerCount",
			(byte)14, "RewardSMoney",
			(byte)14, "RewardFame",
			(byte)12, "InformID",
			(byte)31, "WorldTechICON"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Has the same time and role fields as ActivateArchiveNode, plus active_name.
	/// </summary>
	public class ArchiveNode : PKit.Struct
	{
		public const uint __VHASH__ = 0x3E766D2A;

		public int active_time;
		/// <summary>
		/// Role IDs are 64-bit (tag 16), while active_time is a 32-bit int.
		/// </summary>
		public ulong active_role_id;
		public string active_name;
		
		public static readonly object[] __META__ = new object[] {
			(byte)13, "active_time",
			(byte)16, "active_role_id",
			(byte)31, "active_name"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	public class WTechData : PKit.Struct
	{
		public const uint __VHASH__ = 0x0949F2D1;

		public ushort tech_id;
		public uint exp;
		
		public static readonly object[] __META__ = new object[] {
			(byte)12, "tech_id",
			(byte)14, "exp"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Its __META__ entry for tech_data carries typeof(WTechData) after the name, a third element
	/// that scalar entries lack.
	/// </summary>
	public class WTechDataEx : PKit.Struct
	{
		public const uint __VHASH__ = 0x45D9AA34;

		public WTechData tech_data;
		public ushort active_num;
		public string one_active_name;
		
		public static readonly object[] __META__ = new object[] {
			(byte)102, "tech_data", typeof(WTechData),
			(byte)12, "active_num",
			(byte)31, "one_active_name"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Repeats tech_id and exp from WTechData as flat fields instead of nesting that record, then
	/// adds a count and an archive list.
	/// </summary>
	public class WTechInst : PKit.Struct
	{
		public const uint __VHASH__ = 0x597067C3;

		public ushort tech_id;
		public uint exp;
		public ushort active_count_for_client;
		/// <summary>
		/// The list is written as two tags, 111 then 102, followed by the name and the element
		/// type.
		/// </summary>
		public List<ArchiveNode> archives;
		
		public static readonly object[] __META__ = new object[] {
			(byte)12, "tech_id",
			(byte)14, "exp",
			(byte)12, "active_count_for_client",
			(byte)111, (byte)102, "archives", typeof(ArchiveNode)
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// ActivateWTechInst holds a list of these; unlike ArchiveNode, this record has no name field.
	/// </summary>
	public class ActivateArchiveNode : PKit.Struct
	{
		public const uint __VHASH__ = 0x7FC7AFAC;

		public int active_time;
		public ulong active_role_id;
		
		public static readonly object[] __META__ = new object[] {
			(byte)13, "active_time",
			(byte)16, "active_role_id"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	public class ActivateWTechInst : PKit.Struct
	{
		public const uint __VHASH__ = 0xB390436A;

		public ushort tech_id;
		public List<ActivateArchiveNode> activate_archives;
		
		public static readonly object[] __META__ = new object[] {
			(byte)12, "tech_id",
			(byte)111, (byte)102, "activate_archives", typeof(ActivateArchiveNode)
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// EffectNode and WTechCondition share one layout, a ulong key and a uint second field, and
	/// differ only in that field's name and in their version hash.
	/// </summary>
	public class EffectNode : PKit.Struct
	{
		public const uint __VHASH__ = 0x971EB24D;

		public ulong key;
		public uint value;
		
		public static readonly object[] __META__ = new object[] {
			(byte)16, "key",
			(byte)14, "value"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	public class WTechCondition : PKit.Struct
	{
		public const uint __VHASH__ = 0xAD468602;

		public ulong key;
		public uint count;
		
		public static readonly object[] __META__ = new object[] {
			(byte)16, "key",
			(byte)14, "count"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Pairs a tech_id with one nested ArchiveNode, which ties a single archive entry to its tech.
	/// </summary>
	public class ArchiveNodeExt : PKit.Struct
	{
		public const uint __VHASH__ = 0x4BFB450F;

		public ushort tech_id;
		public ArchiveNode node;
		
		public static readonly object[] __META__ = new object[] {
			(byte)12, "tech_id",
			(byte)102, "node", typeof(ArchiveNode)
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}
} // namespace TELNERIO.Common.WorldTechDef {
