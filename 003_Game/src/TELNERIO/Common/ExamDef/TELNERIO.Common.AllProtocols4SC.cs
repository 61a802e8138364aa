/*
 * Declares shared data types for exams, fail counts, families, fate stones, personal relations, GM
 * actions, game levels, god weapons and the Song-Jin battle, in two kinds: constant-holder classes
 * that give names to integer codes, and PKit.Struct subclasses that carry data. Each Struct
 * subclass pairs public fields with a static __META__ table that lists, in field order, a CPPType
 * tag followed by the field's name. Vector fields add an element tag and, for struct elements, the
 * element's Type. The versionHash and metaData overrides only return the type's static hash and
 * table, so all instances share them and nothing is computed at run time. Struct types nest only
 * through those vector entries, such as FamilyDataClient holding FamilyMemberData items.
 */
using System;
using System.Collections.Generic;
using PKit;
using Ark;
using SCPacket;

namespace TELNERIO.Common.ExamDef
{
	/// <summary>
	/// One ranked row of exam results: a rank, a role's name and a count of right answers. The two
	/// numbers are UInt16, so either one tops out at 65535.
	/// </summary>
	public class ExamRankRoleInfo: Struct
	{
		/// <summary>
		/// Fixed literal returned by versionHash. Nothing here derives it from the fields, so
		/// editing the field list or __META__ leaves it unchanged unless it is edited by hand.
		/// </summary>
		public const UInt32 __VHASH__ = 1796506861;
		public UInt16 rank;
		public String role_name;
		public UInt16 anser_right_count;
		/// <summary>
		/// Pairs of CPPType tag and field name, in the same order as the fields above. The UInt16
		/// fields use kbVar16 and the string uses kbString; the same type-to-tag pairing holds for
		/// every Struct in this document.
		/// </summary>
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "rank",
			CPPType.kbString, "role_name",
			CPPType.kbVar16, "anser_right_count",
		};
		/// <summary>
		/// Overrides the Struct base hook by returning the constant, so every instance of this type
		/// reports the same value.
		/// </summary>
		public override UInt32 versionHash()
		{
			return __VHASH__;
		}
		/// <summary>
		/// Returns the shared static array itself, not a copy, so a caller that writes into the
		/// array changes it for every instance of this type.
		/// </summary>
		public override Object[] metaData()
		{
			return __META__;
		}
	}
	
	/// <summary>
	/// Per-role exam progress: the current question, how many questions were answered and how many
	/// were right, accumulated exp and money, and lastest_answer_time. Every numeric field is
	/// unsigned.
	/// </summary>
	public class RoleExamData: Struct
	{
		public const UInt32 __VHASH__ = 3863193246;
		/// <summary>
		/// role_id is the only 64-bit field here and is tagged kbVar64.
		/// </summary>
		public UInt64 role_id;
		public String name;
		public UInt16 cur_question_id;
		public UInt16 answer_count;
		public UInt16 answer_right_count;
		/// <summary>
		/// Running totals are UInt32 with kbVar32 tags, so they cannot hold negative values. The
		/// Int32 money fields elsewhere in this document use kbVarS32 instead.
		/// </summary>
		public UInt32 total_exp;
		public UInt32 total_money;
		public UInt32 lastest_answer_time;
		/// <summary>
		/// Eight entries, one per field in declaration order. A field added above appears in this
		/// table only if it gets its own tag-and-name pair here.
		/// </summary>
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar64, "role_id",
			CPPType.kbString, "name",
			CPPType.kbVar16, "cur_question_id",
			CPPType.kbVar16, "answer_count",
			CPPType.kbVar16, "answer_right_count",
			CPPType.kbVar32, "total_exp",
			CPPType.kbVar32, "total_money",
			CPPType.kbVar32, "lastest_answer_time",
		};
		public override UInt32 versionHash()
		{
			return __VHASH__;
		}
		public override Object[] metaData()
		{
			return __META__;
		}
	}
	
}



namespace TELNERIO.Common.FailCountDef
{
	/// <summary>
	/// Counts failures for one id under a product_type. The id is 64-bit, while the type and the
	/// count are 16-bit, so fail_count tops out at 65535.
	/// </summary>
	public class FailCountData: Struct
	{
		public const UInt32 __VHASH__ = 2486928226;
		public UInt16 product_type;
		public UInt64 id;
		public UInt16 fail_count;
		/// <summary>
		/// Three pairs whose order matches the fields: product_type, then id as kbVar64, then
		/// fail_count.
		/// </summary>
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "product_type",
			CPPType.kbVar64, "id",
			CPPType.kbVar16, "fail_count",
		};
		public override UInt32 versionHash()
		{
			return __VHASH__;
		}
		public override Object[] metaData()
		{
			return __META__;
		}
	}
}

/**********************************************
 * 家族系统
 **********************************************/

namespace TELNERIO.Common.FamilyDef
{
	/// <summary>
	/// Codes for the kind of family. MAX_NUM equals BROTHER, so it is the highest valid code rather
	/// than one past it. A check that accepts 1 through MAX_NUM inclusive covers both COUPLE and
	/// BROTHER.
	/// </summary>
	public class FamilyMemberType {
		public const int INVALID = 0;
		public const int COUPLE = 1;
		public const int BROTHER = 2;
		public const int MAX_NUM = 2;
	}

	/// <summary>
	/// Member counts per family kind: a couple is exactly 2, and a brother family runs from 2 to 4
	/// inclusive. BROTHER_MAX of 4 equals the number of role slots in FamilyData4SL.
	/// </summary>
	public class FamilySize {
		public const int INVALID = 0;
		public const int COUPLE = 2;
		public const int BROTHER_MIN = 2;
		public const int BROTHER_MAX = 4;
	}

	/// <summary>
	/// Three party tiers, LOW 1 through HIGH 3, with 0 as INVALID. There is no MAX marker, so HIGH
	/// is the top value.
	/// </summary>
	public class PartyType {
		public const int INVALID = 0;
		public const int LOW = 1;
		public const int NORMAL = 2;
		public const int HIGH = 3;
	}

	/// <summary>
	/// Event codes 1 to 4, with 0 as INVALID and no end marker.
	/// </summary>
	public class FamilyEventType {
		public const int INVALID = 0;
		public const int LOGIN = 1;
		public const int BUILD = 2;
		public const int JOIN = 3;
		public const int QUERY = 4;
	}

	/// <summary>
	/// CHECK sits between INVALID and the two final states, SUCCESS and FAIL, so a status of 1 is
	/// neither a success nor a failure.
	/// </summary>
	public class FamilyBuildStatus {
		public const int INVALID = 0;
		public const int CHECK = 1;
		public const int SUCCESS = 2;
		public const int FAIL = 3;
	}

	/// <summary>
	/// SUCCESS is 1 and the failure codes run from 2 through 28. MORE is 29, one past the last
	/// failure code.
	/// </summary>
	public class FamilyResultCode {
		public const int INVALID = 0;
		public const int SUCCESS = 1;
		public const int FAIL_MONEY_LIMIT = 2;
		public const int FAIL_SMONEY_LIMIT = 3;
		public const int FAIL_HAS_FAMILY = 4;
		public const int FAIL_HAS_COUPLE = 5;
		public const int FAIL_HAS_BROTHER = 6;
		public const int FAIL_NO_COUPLE = 7;
		public const int FAIL_NO_BROTHER = 8;
		public const int FAIL_ITEM_LIMIT = 9;
		public const int FAIL_TEAM_LIMIT = 10;
		public const int FAIL_LEVEL_LIMIT = 11;
		public const int FAIL_REQ_ALL_TEAM_AGREE = 12;
		public const int FAIL_APPLYING = 13;
		public const int FAIL_REQ_TEAM_LEADER = 14;
		public const int FAIL_TEAM_SIZE_LIMIT = 15;
		public const int FAIL_TEAM_SIZE_CHANGE = 16;
		public const int FAIL_DISTANCE_LIMIT = 17;
		public const int FAIL_TIME_IS_UP = 18;
		public const int FAIL_CD = 19;
		public const int FAIL_INVALID_FAMILY_TYPE = 20;
		public const int FAIL_COUNT_LIMIT = 21;
		public const int FAIL_MAP_LIMIT = 22;
		public const int FAIL_DEAD_LIMIT = 23;
		public const int FAIL_COMBAT_LIMIT = 24;
		public const int FAIL_OFFLINE = 25;
		public const int FAIL_NO_FAMILY = 26;
		public const int FAIL_SEX_LIMIT = 27;
		public const int FAIL_IS_COUPLE = 28;
		public const int MORE = 29;
	}

	/// <summary>
	/// One member record: identity, job, three 16-bit levels, combat_power, mg_name and quit_time.
	/// combat_power is the only signed field and is tagged kbVarS32.
	/// </summary>
	public class FamilyMemberData: PKit.Struct {
		public const uint __VHASH__ = 4267480821;
		public ulong role_id;
		public string name;
		public ushort job;
		public ushort level;
		public ushort faction_level;
		public int combat_power;
		public string mg_name;
		public uint quit_time;
		/// <summary>
		/// Eight pairs in field order. Both string fields use kbString and quit_time uses kbVar32.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			CPPType.kbVar64, "role_id",
			CPPType.kbString, "name",
			CPPType.kbVar16, "job",
			CPPType.kbVar16, "level",
			CPPType.kbVar16, "faction_level",
			CPPType.kbVarS32, "combat_power",
			CPPType.kbString, "mg_name",
			CPPType.kbVar32, "quit_time"
		};
		public override uint versionHash() {
			return __VHASH__;
		}
		public override System.Object[] metaData() {
			return __META__;
		}
	}

	/// <summary>
	/// Family state with full member records in a list. Unlike FamilyData4SL it has no family id,
	/// and its member count follows the list length rather than fixed slots.
	/// </summary>
	public class FamilyDataClient: PKit.Struct {
		public const uint __VHASH__ = 3053604671;
		public ushort family_member_type;
		public ushort family_level;
		public int family_exp;
		public ushort call_count;
		public uint build_time;
		/// <summary>
		/// A List of FamilyMemberData. Its __META__ entry takes four items (kbVector, kbStruct, the
		/// name and typeof(FamilyMemberData)) where each scalar field takes two.
		/// </summary>
		public System.Collections.Generic.List<FamilyMemberData> member_list;
		public static readonly object[] __META__ = new object[] {
			CPPType.kbVar16, "family_member_type",
			CPPType.kbVar16, "family_level",
			CPPType.kbVarS32, "family_exp",
			CPPType.kbVar16, "call_count",
			CPPType.kbVar32, "build_time",
			CPPType.kbVector, CPPType.kbStruct, "member_list", typeof(FamilyMemberData)
		};
		public override uint versionHash() {
			return __VHASH__;
		}
		public override System.Object[] metaData() {
			return __META__;
		}
	}

	/// <summary>
	/// Flat form of a family with four fixed role_id and quit_time pairs in place of a list,
	/// matching FamilySize.BROTHER_MAX. A pair that is never assigned keeps the field default of 0.
	/// </summary>
	public class FamilyData4SL: PKit.Struct {
		public const uint __VHASH__ = 37917723;
		public ulong family_id;
		public ushort family_type;
		public ushort family_level;
		public int family_exp;
		public ushort call_count;
		public uint build_time;
		public ulong role_id_1;
		public uint quit_time_1;
		public ulong role_id_2;
		public uint quit_time_2;
		public ulong role_id_3;
		public uint quit_time_3;
		public ulong role_id_4;
		public uint quit_time_4;
		/// <summary>
		/// Fourteen entries in field order. Each role id is followed by its own quit time, so the
		/// pairs interleave as role_id_1, quit_time_1, role_id_2 and so on.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			CPPType.kbVar64, "family_id",
			CPPType.kbVar16, "family_type",
			CPPType.kbVar16, "family_level",
			CPPType.kbVarS32, "family_exp",
			CPPType.kbVar16, "call_count",
			CPPType.kbVar32, "build_time",
			CPPType.kbVar64, "role_id_1",
			CPPType.kbVar32, "quit_time_1",
			CPPType.kbVar64, "role_id_2",
			CPPType.kbVar32, "quit_time_2",
			CPPType.kbVar64, "role_id_3",
			CPPType.kbVar32, "quit_time_3",
			CPPType.kbVar64, "role_id_4",
			CPPType.kbVar32, "quit_time_4"
		};
		public override uint versionHash() {
			return __VHASH__;
		}
		public override System.Object[] metaData() {
			return __META__;
		}
	}

	/// <summary>
	/// Family data that keeps only member ids, as a list of ulong, plus a party_type. It has no
	/// names, build time or quit times.
	/// </summary>
	public class FamilyDataSS: PKit.Struct {
		public const uint __VHASH__ = 355680021;
		public ulong family_id;
		public ushort family_type;
		public ushort family_level;
		public int family_exp;
		public ushort call_count;
		/// <summary>
		/// A vector of plain 64-bit values takes three __META__ items: kbVector, kbVar64 and the
		/// name. There is no Type entry because the element is not a struct.
		/// </summary>
		public System.Collections.Generic.List<ulong> members;
		public ushort party_type;
		public static readonly object[] __META__ = new object[] {
			CPPType.kbVar64, "family_id",
			CPPType.kbVar16, "family_type",
			CPPType.kbVar16, "family_level",
			CPPType.kbVarS32, "family_exp",
			CPPType.kbVar16, "call_count",
			CPPType.kbVector, CPPType.kbVar64, "members",
			CPPType.kbVar16, "party_type"
		};
		public override uint versionHash() {
			return __VHASH__;
		}
		public override System.Object[] metaData() {
			return __META__;
		}
	}

	/// <summary>
	/// Row describing one party: its type and id, name, description and picture strings, two signed
	/// costs, notice and effect cooldowns and ids, and a gift id with a count.
	/// </summary>
	public class FamilyPartyTemplate: PKit.Struct {
		public const uint __VHASH__ = 1676743541;
		public ushort PartyType;
		public ushort PartyID;
		public string PartyName;
		public string PartyDescribe;
		public string PartyPicture;
		/// <summary>
		/// Both costs are int and tagged kbVarS32, so the type itself allows a negative cost.
		/// </summary>
		public int ConsumeMoney;
		public int ConsumeSMoney;
		public ushort PartyNoticeCD;
		public ushort PartyNoticeID;
		public ushort PartyFXCD;
		public string PartyFX;
		public ushort PartyGiftID;
		public ushort PartyGiftCount;
		public static readonly object[] __META__ = new object[] {
			CPPType.kbVar16, "PartyType",
			CPPType.kbVar16, "PartyID",
			CPPType.kbString, "PartyName",
			CPPType.kbString, "PartyDescribe",
			CPPType.kbString, "PartyPicture",
			CPPType.kbVarS32, "ConsumeMoney",
			CPPType.kbVarS32, "ConsumeSMoney",
			CPPType.kbVar16, "PartyNoticeCD",
			CPPType.kbVar16, "PartyNoticeID",
			CPPType.kbVar16, "PartyFXCD",
			CPPType.kbString, "PartyFX",
			CPPType.kbVar16, "PartyGiftID",
			CPPType.kbVar16, "PartyGiftCount"
		};
		public override uint versionHash() {
			return __VHASH__;
		}
		public override System.Object[] metaData() {
			return __META__;
		}
	}

	/// <summary>
	/// One row per RelationType and RelationLevel. It holds a level name and signed value, a signed
	/// dismissal cost with a 16-bit cooldown, a gift, a transfer count and a buff id with its text.
	/// </summary>
	public class FamilyRelationTemplate: PKit.Struct {
		public const uint __VHASH__ = 1590683006;
		public ushort RelationType;
		public ushort RelationLevel;
		public string LevelName;
		public int LevelValue;
		public int DismissSMoney;
		public ushort DismissCD;
		public ushort GiftID;
		public ushort TransferCount;
		public ushort BUFFID;
		public string BUFFDesc;
		public static readonly object[] __META__ = new object[] {
			CPPType.kbVar16, "RelationType",
			CPPType.kbVar16, "RelationLevel",
			CPPType.kbString, "LevelName",
			CPPType.kbVarS32, "LevelValue",
			CPPType.kbVarS32, "DismissSMoney",
			CPPType.kbVar16, "DismissCD",
			CPPType.kbVar16, "GiftID",
			CPPType.kbVar16, "TransferCount",
			CPPType.kbVar16, "BUFFID",
			CPPType.kbString, "BUFFDesc"
		};
		public override uint versionHash() {
			return __VHASH__;
		}
		public override System.Object[] metaData() {
			return __META__;
		}
	}
}

/**********************************************
 * 命石系统
 **********************************************/

namespace TELNERIO.Common.FateDef
{
	/// <summary>
	/// INVALID, UNACTIVATED and LOCKED all equal 0, and ACTIVATED and UNLOCKED both equal 1. A
	/// stored 0 or 1 therefore does not show which pair it came from; that must come from the field
	/// that holds it.
	/// </summary>
	public class FateFlag
	{
		public const Int32 INVALID = 0;
		public const Int32 UNACTIVATED = 0;
		public const Int32 ACTIVATED = 1;
		public const Int32 LOCKED = 0;
		public const Int32 UNLOCKED = 1;
		public const Int32 FATE_BAG_MAX = 40;
		/// <summary>
		/// SLOT_COUNT_PER_ELEMENT is 2, so across the five codes of FateElementType this gives 5 ×
		/// 2 = 10 slots.
		/// </summary>
		public const Int32 SLOT_COUNT_PER_ELEMENT = 2;
	}

	/// <summary>
	/// Five element codes, 1 through 5. MAX equals SOIL, so MAX is inclusive here, unlike
	/// FateResuleCode.MAX, which is one past its last code.
	/// </summary>
	public class FateElementType
	{
		public const Int32 INVALID = 0;
		public const Int32 GOLD = 1;
		public const Int32 WOOD = 2;
		public const Int32 WATER = 3;
		public const Int32 FIRE = 4;
		public const Int32 SOIL = 5;
		public const Int32 MAX = 5;
	}

	/// <summary>
	/// Result codes run from 1 to 16, with SUCCESS at 1. MAX is 17, one past
	/// FAIL_CANNOT_AUTO_COMPOSE.
	/// </summary>
	public class FateResuleCode
	{
		public const Int32 INVALID = 0;
		public const Int32 SUCCESS = 1;
		public const Int32 FAIL_NO_FATE = 2;
		public const Int32 FAIL_INVALID_SRC = 3;
		public const Int32 FAIL_NO_EMPTY_SLOT = 4;
		public const Int32 FAIL_SAME_CLASS = 5;
		public const Int32 FAIL_LIMIT_OPERATE = 6;
		public const Int32 FAIL_TOP_LEVEL = 7;
		public const Int32 FAIL_ACTIVE_PAY_NPC = 8;
		public const Int32 FAIL_ACTIVE_HIGHER_NPC = 9;
		public const Int32 FAIL_LIMIT_MONEY = 10;
		public const Int32 FAIL_LIMIT_SMONEY = 11;
		public const Int32 FAIL_UNACTIVE_NPC = 12;
		public const Int32 FAIL_LIMIT_ROLE_LEVEL = 13;
		public const Int32 FAIL_LIMIT_OVER_BAG_MAX = 14;
		public const Int32 FAIL_QUALITY = 15;
		public const Int32 FAIL_CANNOT_AUTO_COMPOSE = 16;
		public const Int32 MAX = 17;
	}

	/// <summary>
	/// One fate instance: global_idx, fate_id, level and exp. exp is the only 32-bit field, tagged
	/// kbVar32.
	/// </summary>
	public class FateData: PKit.Struct
	{
		public const UInt32 __VHASH__ = 544825916;
		public UInt16 global_idx;
		public UInt16 fate_id;
		public UInt16 level;
		public UInt32 exp;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "global_idx",
			CPPType.kbVar16, "fate_id",
			CPPType.kbVar16, "level",
			CPPType.kbVar32, "exp"
		};

		public override UInt32 versionHash()
		{
			return __VHASH__;
		}

		public override Object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// A role's full fate state: two 16-bit bit words, two bag counters, and separate lists of
	/// FateData for equipped and bagged entries. Both lists share one element type.
	/// </summary>
	public class PlayerFates: PKit.Struct
	{
		public const UInt32 __VHASH__ = 4175546465;
		/// <summary>
		/// equip_unlock_bits and hunt_fate_npc_bits are UInt16, so each has room for at most 16
		/// one-bit flags.
		/// </summary>
		public UInt16 equip_unlock_bits;
		public UInt16 bag_unlock_slot_count;
		public UInt16 bag_expand_count;
		public UInt16 hunt_fate_npc_bits;
		public System.Collections.Generic.List<FateData> equip_list;
		public System.Collections.Generic.List<FateData> bag_list;
		/// <summary>
		/// Six entries. Each of the two vectors carries typeof(FateData) as its fourth item.
		/// </summary>
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "equip_unlock_bits",
			CPPType.kbVar16, "bag_unlock_slot_count",
			CPPType.kbVar16, "bag_expand_count",
			CPPType.kbVar16, "hunt_fate_npc_bits",
			CPPType.kbVector, CPPType.kbStruct, "equip_list", typeof(FateData),
			CPPType.kbVector, CPPType.kbStruct, "bag_list", typeof(FateData)
		};

		public override UInt32 versionHash()
		{
			return __VHASH__;
		}

		public override Object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// The same first three fields as FateData, without exp. It is the element type of
	/// InitFatesOnCreateRole.init_bag_fates.
	/// </summary>
	public class InitBagFateOnCreateRole: PKit.Struct
	{
		public const UInt32 __VHASH__ = 664517682;
		public UInt16 global_idx;
		public UInt16 fate_id;
		public UInt16 level;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "global_idx",
			CPPType.kbVar16, "fate_id",
			CPPType.kbVar16, "level",
		};

		public override UInt32 versionHash()
		{
			return __VHASH__;
		}

		public override Object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// Starting fate setup. Unlike PlayerFates, it gives equipment unlocks as a slot count rather
	/// than a bit word. Its fields and __META__ put hunt_fate_npc_bits before
	/// bag_unlock_slot_count, which is a different order from PlayerFates.
	/// </summary>
	public class InitFatesOnCreateRole: PKit.Struct
	{
		public const UInt32 __VHASH__ = 786611996;
		public UInt16 equip_unlock_slot_count;
		public UInt16 hunt_fate_npc_bits;
		public UInt16 bag_unlock_slot_count;
		public System.Collections.Generic.List<InitBagFateOnCreateRole> init_bag_fates;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "equip_unlock_slot_count",
			CPPType.kbVar16, "hunt_fate_npc_bits",
			CPPType.kbVar16, "bag_unlock_slot_count",
			CPPType.kbVector, CPPType.kbStruct, "init_bag_fates", typeof(InitBagFateOnCreateRole)
		};

		public override UInt32 versionHash()
		{
			return __VHASH__;
		}

		public override Object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// Three 16-bit values per fate: FateID, FateClass and Quality.
	/// </summary>
	public class FateTemplate: PKit.Struct
	{
		public const UInt32 __VHASH__ = 3712947696;
		public UInt16 FateID;
		public UInt16 FateClass;
		public UInt16 Quality;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "FateID",
			CPPType.kbVar16, "FateClass",
			CPPType.kbVar16, "Quality"
		};

		public override UInt32 versionHash()
		{
			return __VHASH__;
		}

		public override Object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// One row per Quality and Level. UpperExp, FateExp and Price are Int32 tagged kbVarS32, while
	/// FateData.exp is UInt32 tagged kbVar32.
	/// </summary>
	public class FateLevelExpTemplate: PKit.Struct
	{
		public const UInt32 __VHASH__ = 360770122;
		public UInt16 Quality;
		public UInt16 Level;
		public Int32 UpperExp;
		public Int32 FateExp;
		public Int32 Price;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "Quality",
			CPPType.kbVar16, "Level",
			CPPType.kbVarS32, "UpperExp",
			CPPType.kbVarS32, "FateExp",
			CPPType.kbVarS32, "Price"
		};

		public override UInt32 versionHash()
		{
			return __VHASH__;
		}

		public override Object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// One row per ID, holding a signed money cost, an unsigned 32-bit LootID and a 16-bit Rate.
	/// </summary>
	public class HuntFateTemplate: PKit.Struct
	{
		public const UInt32 __VHASH__ = 2009167686;
		public UInt16 ID;
		public Int32 HuntConsumeMoney;
		public UInt32 LootID;
		public UInt16 Rate;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "ID",
			CPPType.kbVarS32, "HuntConsumeMoney",
			CPPType.kbVar32, "LootID",
			CPPType.kbVar16, "Rate"
		};

		public override UInt32 versionHash()
		{
			return __VHASH__;
		}

		public override Object[] metaData()
		{
			return __META__;
		}
	}

}

/**********************************************
 * 个人关系
 **********************************************/

namespace TELNERIO.Common.FriendDef
{
	/// <summary>
	/// Three UInt16 limits, each set to 50.
	/// </summary>
	public class _
	{
		public const UInt16 FRIEND_NUM_MAX = 50;
		public const UInt16 SHIELD_NUM_MAX = 50;
		public const UInt16 FOE_NUM_MAX = 50;
	}

	/// <summary>
	/// PRT_MAX is 4, one past PRT_FOE, so the valid kinds are 1 to 3.
	/// </summary>
	public class PersonalRelationType
	{
		public const Int32 PRT_INVALID = 0;
		public const Int32 PRT_FRIEND = 1;
		public const Int32 PRT_SHIELD = 2;
		public const Int32 PRT_FOE = 3;
		public const Int32 PRT_MAX = 4;
	}

	/// <summary>
	/// PRRC_SUCCESS is 1 and the failures run from 2 to 8. This class has no end marker.
	/// </summary>
	public class PersonalRelationResultCode
	{
		public const Int32 PRRC_INVALID = 0;
		public const Int32 PRRC_SUCCESS = 1;
		public const Int32 PRRC_FAIL_TARGET_SELF = 2;
		public const Int32 PRRC_FAIL_TARGET_NOT_EXIST = 3;
		public const Int32 PRRC_FAIL_OVER_MAX = 4;
		public const Int32 PRRC_FAIL_TARGET_REPEAT = 5;
		public const Int32 PRRC_FAIL_TARGET_NOT_IN_LIST = 6;
		public const Int32 PRRC_FAIL_LOADING_FROM_DB = 7;
		public const Int32 PRRC_FAIL_TARGET_NAME_REPEAT = 8;
	}

	/// <summary>
	/// online is a bool tagged kbBoolean. The remaining fields are 16-bit except role_id (64-bit)
	/// and combat_value (32-bit).
	/// </summary>
	public class PersonalRelationData : PKit.Struct
	{
		public const UInt32 __VHASH__ = 1328361646;
		public UInt64 role_id;
		public String role_name;
		public UInt16 sex;
		public UInt16 level;
		public UInt16 job;
		public UInt16 map_id;
		public UInt16 tencent_yellow;
		public Boolean online;
		public UInt32 combat_value;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar64, "role_id",
			CPPType.kbString, "role_name",
			CPPType.kbVar16, "sex",
			CPPType.kbVar16, "level",
			CPPType.kbVar16, "job",
			CPPType.kbVar16, "map_id",
			CPPType.kbVar16, "tencent_yellow",
			CPPType.kbBoolean, "online",
			CPPType.kbVar32, "combat_value"
		};
		public override UInt32 versionHash()
		{
			return __VHASH__;
		}
		public override System.Object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// Relation row for a self and target pair. Its field names are PascalCase, and __META__ spells
	/// them the same way, unlike the snake_case names in PersonalRelationData.
	/// </summary>
	public class PersonalRelationDBR : PKit.Struct
	{
		public const UInt32 __VHASH__ = 4252082039;
		public UInt64 SelfRoleID;
		public UInt64 TargetRoleID;
		public UInt16 RelationType;
		public String TargetRoleName;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar64, "SelfRoleID",
			CPPType.kbVar64, "TargetRoleID",
			CPPType.kbVar16, "RelationType",
			CPPType.kbString, "TargetRoleName"
		};
		public override UInt32 versionHash()
		{
			return __VHASH__;
		}
		public override System.Object[] metaData()
		{
			return __META__;
		}
	}
}

/**********************************************
 * GM
 **********************************************/
namespace TELNERIO.Common.GMDef
{
	/// <summary>
	/// GM operation codes 1 to 6. ALL is 7, one past BAN_ROLE.
	/// </summary>
	public class GMOptType
	{
		public const int INVALID = 0;
		public const int BAN_SPEAK = 1;
		public const int KICK_OFFLINE = 2;
		public const int BAN_ACCOUNT = 3;
		public const int BAN_IP = 4;
		public const int NOTICE = 5;
		public const int BAN_ROLE = 6; // 封禁角色
		public const int ALL = 7;
	}

	/// <summary>
	/// Unlike the other result-code classes here, SUCCESS is 0, so an int left at its default
	/// equals SUCCESS. ALL is 5, one past FAIL_UNKNOWN.
	/// </summary>
	public class GMOptResultCode
	{
		public const int SUCCESS = 0;
		public const int FAIL_NOT_GM = 1;	// 操作者无权限
		public const int FAIL_TARGET_NO_EXIST = 2;	// 操目标不存在
		public const int FAIL_TARGET_NO_BAN = 3;	// 目标未被禁言
		public const int FAIL_UNKNOWN = 4;	// 未知
		public const int ALL = 5;
	}

	/// <summary>
	/// Levels 2 to 10 are unassigned. GM_1 through GM_10 run from 11 to 20, so GM_n is 10 + n; for
	/// example, GM_7 is 17. GM_SUPER at 99 sits just below MAX at 100.
	/// </summary>
	public class GMLevel
	{
		public const int NONE = 0;	// 普通玩家
		public const int GUIDER = 1;	// 向导
		public const int GM_START = 11;
		public const int GM_1 = GM_START;
		public const int GM_2 = 12;
		public const int GM_3 = 13;
		public const int GM_4 = 14;
		public const int GM_5 = 15;
		public const int GM_6 = 16;
		public const int GM_7 = 17;
		public const int GM_8 = 18;
		public const int GM_9 = 19;
		public const int GM_10 = 20;
		public const int GM_SUPER = 99;	// GM超级帐号
		public const int MAX = 100;
	}
}


/**********************************************
 * 游戏关卡
 **********************************************/
namespace TELNERIO.Common.GameLevelDef
{
	/// <summary>
	/// Value 6 is skipped between Material (5) and DAILY (7). MAX is 8, one past DAILY, so a loop
	/// from 1 up to MAX also visits 6.
	/// </summary>
	public class GLType
	{
		public const int INVALID = 0;
		public const int DRAMA = 1;
		public const int NORMAL = 2;
		public const int ANCIENT = 3;
		public const int VIP = 4;
		public const int Material = 5;	// 材料
		public const int DAILY = 7;	// 日常
		public const int MAX = 8;
	}

	/// <summary>
	/// Three modes, 1 to 3, with no end marker.
	/// </summary>
	public class GLMode
	{
		public const int INVALID = 0;
		public const int NORMAL = 1;
		public const int HARD = 2;
		public const int HELL = 3;
	}

	/// <summary>
	/// Row per level: type, id and mode, entry requirements (ReqQuest as a string, ReqLevel,
	/// ReqGameLevelMode), reward levels, art names, a loot id and a GameLevelCD. It has 23 fields,
	/// none of them signed.
	/// </summary>
	public class GameLevelTemplate: Struct
	{
		public const uint __VHASH__ = 3521032029;
		public ushort GameLevelType;
		public ushort GameLevelID;
		public ushort GameLevelMode;
		public string GameLevelName;
		public ushort MapID;
		public string ReqQuest;
		public ushort ReqLevel;
		public ushort ReqGameLevelMode;
		public uint AdviceCombatValue;
		public uint SweepReqTime;
		public ushort GameLevelCount;
		public ushort LimitPropertyID;
		public ushort DailyGoalTargetID;
		public ushort PublicActionID;
		public ushort ExpRewardLevel;
		public ushort MoneyRewardLevel;
		public ushort ItemRewardLevel;
		public string Picture;
		public string BossResource;
		public uint LootID;
		public string LootInfo;
		public ushort PublicExpRewardLevel;
		public ushort GameLevelCD;
			
		/// <summary>
		/// 23 pairs in field order. ReqQuest, LootInfo and the art strings use kbString, and the
		/// three 32-bit values use kbVar32.
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
			CPPType.kbVar16, "GameLevelType",
			CPPType.kbVar16, "GameLevelID",
			CPPType.kbVar16, "GameLevelMode",
			CPPType.kbString, "GameLevelName",
			CPPType.kbVar16, "MapID",
			CPPType.kbString, "ReqQuest",
			CPPType.kbVar16, "ReqLevel",
			CPPType.kbVar16, "ReqGameLevelMode",
			CPPType.kbVar32, "AdviceCombatValue",
			CPPType.kbVar32, "SweepReqTime",
			CPPType.kbVar16, "GameLevelCount",
			CPPType.kbVar16, "LimitPropertyID",
			CPPType.kbVar16, "DailyGoalTargetID",
			CPPType.kbVar16, "PublicActionID",
			CPPType.kbVar16, "ExpRewardLevel",
			CPPType.kbVar16, "MoneyRewardLevel",
			CPPType.kbVar16, "ItemRewardLevel",
			CPPType.kbString, "Picture",
			CPPType.kbString, "BossResource",
			CPPType.kbVar32, "LootID",
			CPPType.kbString, "LootInfo",
			CPPType.kbVar16, "PublicExpRewardLevel",
			CPPType.kbVar16, "GameLevelCD"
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
	
}
namespace TELNERIO.Common.GameLevelDef
{
	/// <summary>
	/// Per-level record of id, mode, use_count and best_pass_time, all UInt16. best_pass_time
	/// cannot exceed 65535.
	/// </summary>
	public class DramaGLData: Struct
	{
		/// <summary>
		/// The u suffix does not change the type: an integer literal above Int32.MaxValue is
		/// already uint, as the other large hashes in this document show.
		/// </summary>
		public const uint __VHASH__ = 4260171903u;
		public ushort id;
		public ushort mode;
		public ushort use_count;
		public ushort best_pass_time;
		public static readonly object[] __META__ = new object[]
		{
			CPPType.kbVar16, "id",
			CPPType.kbVar16, "mode",
			CPPType.kbVar16, "use_count",
			CPPType.kbVar16, "best_pass_time",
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
	
}



namespace TELNERIO.Common.GameLevelDef
{
	/// <summary>
	/// Identifies the instance by map_id rather than a level id, with a 16-bit use_count.
	/// </summary>
	public class TeamInstGLData: Struct
	{
		public const uint __VHASH__ = 2624354453;
		public ushort map_id;
		public ushort use_count;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "map_id",
			CPPType.kbVar16, "use_count"
		};
		public override UInt32 versionHash()
		{
			return __VHASH__;
		}
		public override Object[] metaData()
		{
			return __META__;
		}
	}
}



namespace TELNERIO.Common.GameLevelDef
{
	/// <summary>
	/// Pairs a material_id with its left_count. MaterialLeftAwardTemplate.MaterialID has the same
	/// 16-bit width.
	/// </summary>
	public class RoleMaterialLeftData: PKit.Struct
	{
		public const UInt32 __VHASH__ = 314404793;
		public UInt16 material_id;
		public UInt16 left_count;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "material_id",
			CPPType.kbVar16, "left_count",
		};
		public override UInt32 versionHash()
		{
			return __VHASH__;
		}
		public override Object[] metaData()
		{
			return __META__;
		}
	}
}



namespace TELNERIO.Common.GameLevelDef
{
	public partial class MaterialLeftAwardTemplate: Struct
	{
		/// <summary>
		/// Fixed literal. This partial class declares the fields, the table and the two overrides
		/// that return them.
		/// </summary>
		public const uint __VHASH__ = 2703027435;
		public ushort MaterialID;
		public string MaterialName;
		public string MaterialIcon;
		/// <summary>
		/// MinRoleLevel and MaxRoleLevel are each 16-bit and together give a range of role levels.
		/// </summary>
		public ushort MinRoleLevel;
		public ushort MaxRoleLevel;
		public uint LootID;
		public string LootInfo;
		/// <summary>
		/// Both costs are signed int and tagged kbVarS32.
		/// </summary>
		public int CostMoney;
		public int CostSMoney;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "MaterialID",
			CPPType.kbString, "MaterialName",
			CPPType.kbString, "MaterialIcon",
			CPPType.kbVar16, "MinRoleLevel",
			CPPType.kbVar16, "MaxRoleLevel",
			CPPType.kbVar32, "LootID",
			CPPType.kbString, "LootInfo",
			CPPType.kbVarS32, "CostMoney",
			CPPType.kbVarS32, "CostSMoney"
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
}

/**********************************************
 * 神兵
 **********************************************/
namespace TELNERIO.Common.GodWeaponDef
{
	/// <summary>
	/// MAX_GOD_WEAPON_COUNT is a UInt32, unlike the UInt16 limits in FriendDef.
	/// </summary>
	public class _
	{
		public const UInt32 MAX_GOD_WEAPON_COUNT = 32;	// 角色同时拥有神兵个数上限
	}

	/// <summary>
	/// Condition codes 1 to 4, with 0 as INVALID and no end marker.
	/// </summary>
	public class ActivateType
	{
		public const int INVALID = 0;
		public const int ONLINE_TIME = 1;
		public const int LOGIN_DAY_COUNT = 2;
		public const int VIP_LEVEL = 3;
		public const int ROLE_LEVEL = 4;
	}

	/// <summary>
	/// STAR is 1 and SPELL is 2, with 0 as INVALID.
	/// </summary>
	public class ProductType
	{
		public const int INVALID = 0;
		public const int STAR = 1;
		public const int SPELL = 2;
	}


	/// <summary>
	/// Two activation conditions, each made of a type, a 32-bit target id, a 16-bit target count
	/// and text, followed by SkillID, SpellSkillID and Picture. It has 14 fields in all.
	/// </summary>
	public class GodWeaponTemplate: Struct
	{
		public const uint __VHASH__ = 1811636085;
		public ushort ID;
		public string Name;
		public ushort Job;
		public ushort ActivateType1;
		public uint ActivateTargetID1;
		public ushort ActivateTargetCount1;
		public string ActivateDesc1;
		public ushort ActivateType2;
		public uint ActivateTargetID2;
		public ushort ActivateTargetCount2;
		public string ActivateDesc2;
		public ushort SkillID;
		public ushort SpellSkillID;
		public string Picture;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "ID",
			CPPType.kbString, "Name",
			CPPType.kbVar16, "Job",
			CPPType.kbVar16, "ActivateType1",
			CPPType.kbVar32, "ActivateTargetID1",
			CPPType.kbVar16, "ActivateTargetCount1",
			CPPType.kbString, "ActivateDesc1",
			CPPType.kbVar16, "ActivateType2",
			CPPType.kbVar32, "ActivateTargetID2",
			CPPType.kbVar16, "ActivateTargetCount2",
			CPPType.kbString, "ActivateDesc2",
			CPPType.kbVar16, "SkillID",
			CPPType.kbVar16, "SpellSkillID",
			CPPType.kbString, "Picture"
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
	
}
namespace TELNERIO.Common.GodWeaponDef
{
	/// <summary>
	/// One weapon instance, identified by id, with separate spell and star levels.
	/// </summary>
	public class GodWeaponInst: Struct
	{
		public const uint __VHASH__ = 4011831504;
		public ushort id;
		public ushort spell_level;
		public ushort star_level;
		public static readonly object[] __META__ = new object[]
		{
			CPPType.kbVar16, "id",
			CPPType.kbVar16, "spell_level",
			CPPType.kbVar16, "star_level",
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
	
}



namespace TELNERIO.Common.GodWeaponDef
{
	/// <summary>
	/// enable_god_weapon_id stores a 16-bit id next to the insts list, so the enabled weapon is
	/// referred to by id, not by list position. is_visible is the only bool.
	/// </summary>
	public class RoleGodWeaponData: Struct
	{
		public const uint __VHASH__ = 735055070;
		public ushort enable_god_weapon_id;
		public bool is_visible;
		public System.Collections.Generic.List<GodWeaponInst> insts;
		/// <summary>
		/// The trailing comma is allowed in a C# array initializer and adds no element. The table
		/// holds eight items: two pairs plus the four-item vector entry.
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
			CPPType.kbVar16, "enable_god_weapon_id",
			CPPType.kbBoolean, "is_visible",
			CPPType.kbVector, CPPType.kbStruct, "insts", typeof(GodWeaponInst),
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
}



namespace TELNERIO.Common.GodWeaponDef
{
	/// <summary>
	/// Row per Type, ID and Level: a role-level requirement, two item id and count pairs, signed
	/// money and vim costs, a ResultLevel and a 16-bit SuccessRate.
	/// </summary>
	public class GodWeaponProductTemplate: Struct
	{
		public const uint __VHASH__ = 3972246447;
		public ushort Type;
		public ushort ID;
		public ushort Level;
		public ushort ReqRoleLevel;
		public ushort ReqItemID1;
		public ushort ReqItemCount1;
		public ushort ReqItemID2;
		public ushort ReqItemCount2;
		public int ReqMoney;
		public int ReqVim;
		public ushort ResultLevel;
		public ushort SuccessRate;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVar16, "Type",
			CPPType.kbVar16, "ID",
			CPPType.kbVar16, "Level",
			CPPType.kbVar16, "ReqRoleLevel",
			CPPType.kbVar16, "ReqItemID1",
			CPPType.kbVar16, "ReqItemCount1",
			CPPType.kbVar16, "ReqItemID2",
			CPPType.kbVar16, "ReqItemCount2",
			CPPType.kbVarS32, "ReqMoney",
			CPPType.kbVarS32, "ReqVim",
			CPPType.kbVar16, "ResultLevel",
			CPPType.kbVar16, "SuccessRate"
		};
		public override UInt32 versionHash()
		{
			return __VHASH__;
		}
		public override Object[] metaData()
		{
			return __META__;
		}
	}
}

/**********************************************
 * 活动：宋金战场
 **********************************************/
namespace TELNERIO.Common.InstFightDef
{
	/// <summary>
	/// SONG_JIN_TITLE_PEROID is 60, typed uint. SongJinFightData.title_expire_time is also UInt32.
	/// </summary>
	public class _
	{
		public const uint SONG_JIN_TITLE_PEROID = 60;
	}

	/// <summary>
	/// Sides start at 1000, with UNKNOWN at 999 just below them. MAX is 1002, one past JIN, so the
	/// two fixed sides are 1000 and 1001.
	/// </summary>
	public class InstFightSideType
	{
		public const int INVALID = 0;
		public const int UNKNOWN = 999;  //系统自动分配
		public const int SONG = 1000;
		public const int JIN = 1001;
		public const int MAX = 1002;
	}

	/// <summary>
	/// Because INVALID is 0, the sums are plain: ordinary levels are 4500 to 4502, faction levels
	/// 4550 to 4552, and MAX is 4553. Values 4503 to 4549 have no name, yet a range test from 1 to
	/// MAX still passes them.
	/// </summary>
	public class InstFightLevelType
	{
		public const int INVALID = 0;
		public const int FIGHT_LEVEL_1 = INVALID + 4500;
		public const int FIGHT_LEVEL_2 = INVALID + 4501;
		public const int FIGHT_LEVEL_3 = INVALID + 4502;
		public const int FACTION_FIGHT_LEVEL_1 = INVALID + 4550;
		public const int FACTION_FIGHT_LEVEL_2 = INVALID + 4551;
		public const int FACTION_FIGHT_LEVEL_3 = INVALID + 4552;
		public const int MAX = INVALID + 4553;
	}

	/// <summary>
	/// NONE is 0, followed by three titles numbered 1 to 3.
	/// </summary>
	public class InstFightTitleType 
	{
		public const int NONE = 0;
		public const int MARSHAL = 1;
		public const int LEADER = 2;
		public const int GENERAL = 3;
	}

	/// <summary>
	/// WIN, LOSE and DRAW are 1 to 3, with 0 as INVALID.
	/// </summary>
	public class FightResultType
	{
		public const int INVALID = 0;
		public const int WIN = 1;
		public const int LOSE = 2;
		public const int DRAW = 3;
	}

	/// <summary>
	/// Three tiers, 1 to 3, with 0 as INVALID.
	/// </summary>
	public class FightRewardMultiType 
	{
		public const int INVALID = 0;
		public const int LOW = 1;
		public const int MID = 2;
		public const int HIGH = 3;
	}

	// 活动排名奖励类型
	public class ActivityRankRewardType
	{
		/// <summary>
		/// EXAM is 8, and this class declares no codes from 1 to 7.
		/// </summary>
		public const int INVALID = 0;
		public const int EXAM = 8;
	}

	/// <summary>
	/// Three signed scores tagged kbVarS32, then an unsigned 16-bit title_type and a 32-bit
	/// title_expire_time. The InstFightTitleType codes are int constants from 0 to 3 and fit in
	/// title_type.
	/// </summary>
	public class SongJinFightData : PKit.Struct
	{
		public const UInt32 __VHASH__ = 1261919938;
		public Int32 ticket;	// 赛事规划中的活动积分
		public Int32 consumable_score;	// 相当于战功
		public Int32 billboard_score;	// 阶级划分标准
		public UInt16 title_type;
		/// <summary>
		/// UInt32 tagged kbVar32, so it cannot hold a negative value.
		/// </summary>
		public UInt32 title_expire_time;
		public static readonly Object[] __META__ = new Object[]
		{
			CPPType.kbVarS32, "ticket",
			CPPType.kbVarS32, "consumable_score",
			CPPType.kbVarS32, "billboard_score",
			CPPType.kbVar16, "title_type",
			CPPType.kbVar32, "title_expire_time"
		};
		public override UInt32 versionHash()
		{
			return __VHASH__;
		}
		public override Object[] metaData()
		{
			return __META__;
		}
	}

}
