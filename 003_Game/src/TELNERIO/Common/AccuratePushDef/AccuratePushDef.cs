/*
 * Declares the constant groups and serializable records for accurate-push rules: condition kinds,
 * purchase outcome codes, full rules with their conditions, trimmed client views of rules and
 * per-role purchase counters. Each record derives from PKit.Struct and answers versionHash() with
 * its own __VHASH__ constant and metaData() with a static __META__ array that pairs a tag with
 * each field name in declaration order. A nested list of records takes extra entries, as in
 * AccuratePushRule, where conditions is preceded by two tags and followed by
 * typeof(AccuratePushCondition). Fields and their __META__ entries have to be changed together so
 * the two orders keep matching.
 */
using PKit;
using System.Collections.Generic;
namespace TELNERIO.Common.AccuratePushDef
{
	public class _
	{
		/// <summary>
		/// Named bound of 10 conditions per rule; the conditions list declared further down carries
		/// no capacity check of its own.
		/// </summary>
		public const uint ACCURATE_PUSH_MAX_CONDITION_COUNT = 10u;
		/// <summary>
		/// Rule ids are named as starting at 21; nothing in these declarations checks rule_id
		/// against it.
		/// </summary>
		public const uint ACCURATE_PUSH_START_RULE_ID = 21u;
		
	}

	/// <summary>
	/// Condition kinds run from 1 to 44 without gaps, with 0 reserved as INVALID. They are int
	/// constants while the type field below is a ushort, so storing one there needs an explicit
	/// cast; every value shown fits.
	/// </summary>
	public class AccuratePushConditionType
	{
		public const int INVALID = 0;
		public const int PLAYER_LEVEL = 1;
		public const int COMBAT_VALUE = 2;
		public const int CREATE_ROLE_TIME = 3;
		public const int TOTAL_PAY = 4;
		public const int NOT_LOGIN_TIME = 5;
		public const int NOT_PAY_TIME = 6;
		public const int VIP_LEVEL = 7;
		public const int SMONEY_COUNT = 8;
		public const int BIND_SMONEY_COUNT = 9;
		public const int MONEY_COUNT = 10;
		public const int WING_SOUL_PERCENT = 11;
		public const int WING_GHOST_PERCENT = 12;
		public const int WING_STONE_STRENGTHEN_ANY = 13;
		public const int WING_STONE_STRENGTHEN_ALL = 14;
		public const int WING_STONE_STRENGTHEN_1 = 15;
		public const int WING_STONE_STRENGTHEN_2 = 16;
		public const int WING_STONE_STRENGTHEN_3 = 17;
		public const int WING_STONE_STRENGTHEN_4 = 18;
		public const int WING_STONE_STRENGTHEN_5 = 19;
		public const int WING_STONE_STRENGTHEN_6 = 20;
		public const int WING_STRENGTHEN_LEVEL = 21;
		public const int FACTION_LEVEL = 22;
		public const int JOB_LEVEL = 23;
		public const int ITEM_STRENGTHEN_LEVEL = 24;
		public const int ITEM_STRENGTHEN_LEVEL_ALL = 25;
		public const int ITEM_STRENGTHEN_LEVEL_ANY = 26;
		public const int ITEM_IMPROVE_LEVEL = 27;
		public const int ITEM_IMPROVE_LEVEL_ALL = 28;
		public const int ITEM_IMPROVE_LEVEL_ANY = 29;
		public const int ITEM_GEM_LEVEL = 30;
		public const int ITEM_GEM_LEVEL_ALL = 31;
		public const int ITEM_GEM_LEVEL_ANY = 32;
		public const int ITEM_ID_COUNT = 33;
		public const int CREATE_ROLE_TOTAL_TIME = 34;
		public const int NOT_HAVE_ITEM_ID = 35;
		public const int PET_LEVEL = 36;
		public const int PET_START = 37;
		public const int PET_EMPTY_SLOT_COUNT = 38;
		public const int PET_SKILL_COUNT = 39;
		public const int PET_COUNT = 40;
		public const int PET_SKILL_LEVEL = 41;
		public const int PET_NOT_SKILL = 42;
		public const int PET_NOT_PET = 43;
		public const int PET_NOT_QUALITY_PET = 44;
		
	}

	/// <summary>
	/// INVALID is the only value defined in this group, so 0 is the only named value for a sub
	/// type.
	/// </summary>
	public class AccuratePushConditionSubType
	{
		public const int INVALID = 0;
		
	}

	/// <summary>
	/// Outcome codes for a purchase attempt: 1 is success and 2 through 9 are separate refusals.
	/// Because 0 is INVALID, a default-initialised int reads as INVALID rather than as success.
	/// </summary>
	public class AccuratePushBuyResult
	{
		public const int INVALID = 0;
		public const int SUCCESS = 1;
		public const int RULE_NOT_EXIST = 2;
		public const int RULE_NOT_START = 3;
		public const int RULE_IS_STOP = 4;
		public const int NOT_MATCH_RULE = 5;
		public const int LIMIT_COUNT_IN_EFFECT_TIME = 6;
		public const int LIMIT_COUNT_IN_DAILY = 7;
		public const int NOT_FREE = 8;
		public const int ROLE_EXPIRE = 9;
		
	}

	/// <summary>
	/// One test inside a rule. max_value is declared before min_value, and __META__ lists them in
	/// that same order, so both places must stay in step.
	/// </summary>
	public class AccuratePushCondition : PKit.Struct
	{
		public const uint __VHASH__ = 1948440829u;
		public ushort type;
		public ushort sub_type;
		public int id;
		public int param;
		public int max_value;
		public int min_value;
		/// <summary>
		/// Each ushort field here carries one shared tag and each int field another, with one tag
		/// before every field name in declaration order.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "type", (byte)12, "sub_type", (byte)13, "id", (byte)13, "param", (byte)13, "max_value", (byte)13, "min_value" };
		public override uint versionHash() { return AccuratePushCondition.__VHASH__; }
		public override object[] metaData() { return AccuratePushCondition.__META__; }
	}

	/// <summary>
	/// Full rule record. It carries is_effect, the conditions list and client_expire_time, which
	/// the client-facing variant below leaves out. All counts, prices and times here are unsigned
	/// 32-bit except client_sort_value.
	/// </summary>
	public class AccuratePushRule : PKit.Struct
	{
		public const uint __VHASH__ = 4037195762u;
		public uint rule_id;
		public bool is_effect;
		public System.Collections.Generic.List<AccuratePushCondition> conditions;
		public uint smoney;
		public uint original_rmb;
		public uint real_rmb;
		public uint start_effect_time;
		public uint stop_effect_time;
		public uint limit_buy_count_in_effect_time;
		public uint limit_by_count_daily;
		public uint dynamic_gift_id;
		public uint client_expire_time;
		public string client_display_content;
		public uint client_display_id;
		public uint client_gift_type;
		public int client_sort_value;
		/// <summary>
		/// The list entry is laid out differently from the scalar ones: two tags come before the
		/// name conditions and the element type follows it, so this field takes four array slots
		/// instead of two.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)14, "rule_id", (byte)1, "is_effect", (byte)111, (byte)102, "conditions", typeof(AccuratePushCondition), (byte)14, "smoney", (byte)14, "original_rmb", (byte)14, "real_rmb", (byte)14, "start_effect_time", (byte)14, "stop_effect_time", (byte)14, "limit_buy_count_in_effect_time", (byte)14, "limit_by_count_daily", (byte)14, "dynamic_gift_id", (byte)14, "client_expire_time", (byte)31, "client_display_content", (byte)14, "client_display_id", (byte)14, "client_gift_type", (byte)13, "client_sort_value" };
		public override uint versionHash() { return AccuratePushRule.__VHASH__; }
		public override object[] metaData() { return AccuratePushRule.__META__; }
	}

	/// <summary>
	/// Client view of a rule: the same fields in the same order as AccuratePushRule, minus
	/// is_effect, conditions and client_expire_time.
	/// </summary>
	public class AccuratePushRuleForClient : PKit.Struct
	{
		public const uint __VHASH__ = 518648249u;
		public uint rule_id;
		public uint smoney;
		public uint original_rmb;
		public uint real_rmb;
		public uint start_effect_time;
		public uint stop_effect_time;
		public uint limit_buy_count_in_effect_time;
		public uint limit_by_count_daily;
		public uint dynamic_gift_id;
		public string client_display_content;
		public uint client_display_id;
		public uint client_gift_type;
		public int client_sort_value;
		public static readonly object[] __META__ = new object[] { (byte)14, "rule_id", (byte)14, "smoney", (byte)14, "original_rmb", (byte)14, "real_rmb", (byte)14, "start_effect_time", (byte)14, "stop_effect_time", (byte)14, "limit_buy_count_in_effect_time", (byte)14, "limit_by_count_daily", (byte)14, "dynamic_gift_id", (byte)31, "client_display_content", (byte)14, "client_display_id", (byte)14, "client_gift_type", (byte)13, "client_sort_value" };
		public override uint versionHash() { return AccuratePushRuleForClient.__VHASH__; }
		public override object[] metaData() { return AccuratePushRuleForClient.__META__; }
	}

	/// <summary>
	/// Per-role purchase counters for one rule_id, with an expiry time, all stored as unsigned
	/// 32-bit values.
	/// </summary>
	public class RoleDataForAccuratePush : PKit.Struct
	{
		public const uint __VHASH__ = 1704676005u;
		public uint rule_id;
		public uint buyed_count_daily;
		public uint buyed_count_in_effect_time;
		public uint expire_time;
		public static readonly object[] __META__ = new object[] { (byte)14, "rule_id", (byte)14, "buyed_count_daily", (byte)14, "buyed_count_in_effect_time", (byte)14, "expire_time" };
		public override uint versionHash() { return RoleDataForAccuratePush.__VHASH__; }
		public override object[] metaData() { return RoleDataForAccuratePush.__META__; }
	}

	/// <summary>
	/// Same layout as RoleDataForAccuratePush, but client_gift_type sits between
	/// buyed_count_in_effect_time and expire_time. The metadata keeps that position, so the two
	/// layouts differ from the fourth field on.
	/// </summary>
	public class RoleDataForAccuratePushForClient : PKit.Struct
	{
		public const uint __VHASH__ = 3548036941u;
		public uint rule_id;
		public uint buyed_count_daily;
		public uint buyed_count_in_effect_time;
		public uint client_gift_type;
		public uint expire_time;
		public static readonly object[] __META__ = new object[] { (byte)14, "rule_id", (byte)14, "buyed_count_daily", (byte)14, "buyed_count_in_effect_time", (byte)14, "client_gift_type", (byte)14, "expire_time" };
		public override uint versionHash() { return RoleDataForAccuratePushForClient.__VHASH__; }
		public override object[] metaData() { return RoleDataForAccuratePushForClient.__META__; }
	}


}
