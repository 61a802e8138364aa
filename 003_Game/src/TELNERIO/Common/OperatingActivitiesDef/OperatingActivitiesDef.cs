/*
 * Defines code tables and three PKit Structs for operating activities. OperatingActivityInst holds
 * an activity's name, type code, uint start and finish times, a daily-reset flag, a reward count
 * and a list of ConditionParam entries. PlayerActivityInst has a uint sequence_id field with the
 * same name and type, next to lists of int values and uint rewarded_count. Constructors are empty,
 * so every List field starts null and must be assigned before items are added. List fields take
 * three __META__ entries: ARRAY_REF, the element code, then the name.
 */
using System;
using System.Collections.Generic;
using PKit;
namespace TELNERIO.Common.OperatingActivitiesDef {
public class _ {
	/// <summary>
	/// Typed uint (32U), unlike the int codes in the tables below.
	/// </summary>
	public const uint MAX_CONDITION_COUNT = 32U;
	public const int UNLIMITED_GET_REWARD_COUNT = 0;
}	// end of class _

/// 活动类型
public class ActivityType {
	/// <summary>
	/// Codes 1 to 7 follow INVALID = 0 with no gap, and 0 is the default activity_type of a new
	/// OperatingActivityInst.
	/// </summary>
	public const int INVALID = 0;
	public const int CONSUME_SMONEY = 1;
	public const int EXCHANGE_USERMONEY = 2;
	public const int DAILY_FIRST_PAY = 3;
	public const int SINGLE_PAY_VALUE = 4;
	public const int REPEAT_PAY = 5;
	public const int PAY_DAY_COUNT = 6;
	public const int SYSTEM_ACTIVITY = 7;
}	// end of class ActivityType

public class ConditionType {
	////////////////////////无效
	public const int INVALID = 0;
	////////////////////////装备强化累计次数
	public const int EQUIP_STRENGTHEN_COUNT = 1;
	////////////////////////宝石合成累计次数
	public const int COMPOSE_GEM_COUNT = 2;
	////////////////////////装备精炼累计次数
	public const int ITEM_IMPROVE_COUNT = 3;
	////////////////////////羽翼阶累计次数
	public const int WING_STRENGTHEN_COUNT = 4;
	////////////////////////羽翼星累计次数
	public const int WING_LEVELUP_COUNT = 5;
	////////////////////////羽翼宝石累计次数
	public const int WING_STONE_COUNT = 6;
	////////////////////////羽翼精灵累计次数
	public const int WING_SOUL_COUNT = 7;
	////////////////////////羽翼神魄累计次数
	public const int WING_GHOST_COUNT = 8;
	////////////////////////宠物升星累计次数
	public const int PET_STAR_COUNT = 9;
	////////////////////////宠物飞升累计次数
	public const int PET_REINCARNATE_COUNT = 10;
	////////////////////////重铸累计次数
	public const int CHEST_COUNT = 11;
	////////////////////////装备强化总级数
	public const int EQUIP_STRENGTHEN_LEVEL = 12;
	////////////////////////合成宝石总级数
	public const int COMPOSE_GEM_LEVEL = 13;
	////////////////////////合成宝石类型总数
	public const int COMPOSE_GEM_TYPE_LEVEL = 14;
	////////////////////////装备精炼总级数
	public const int ITEM_IMPROVE_LEVEL = 15;
	////////////////////////羽翼阶总级数
	public const int WING_STRENGTHEN_LEVEL = 16;
	////////////////////////羽翼星总级数
	public const int WING_LEVELUP_LEVEL = 17;
	////////////////////////羽翼宝石总级数
	public const int WING_STONE_LEVEL = 18;
	////////////////////////羽翼精灵总级数
	public const int WING_SOUL_LEVEL = 19;
	////////////////////////羽翼神魄总级数
	public const int WING_GHOST_LEVEL = 20;
	////////////////////////宠物升星总级数
	public const int PET_STAR_LEVEL = 21;
	////////////////////////宠物总级数=>完美
	public const int PET_LEVEL = 22;
	/// <summary>
	/// COUNT is one past the last code (PET_LEVEL = 22), so it equals the number of values from 0
	/// to 22.
	/// </summary>
	public const int COUNT = 23;
}	// end of class ConditionType

/// 条件
public class SystemActionType {
	/// <summary>
	/// Values 1 to 11 match ConditionType's *_COUNT codes one for one by name, for example
	/// WING_SOUL = 7 and WING_SOUL_COUNT = 7. ConditionType's *_LEVEL codes, 12 to 22, have no
	/// entry here.
	/// </summary>
	public const int INVALID = 0;
	///     装备强化
	public const int EQUIP_STRENGTHEN = 1;
	///     合成宝石
	public const int COMPOSE_GEM = 2;
	///     装备精炼
	public const int ITEM_IMPROVE = 3;
	///     羽翼强化
	public const int WING_STRENGTHEN = 4;
	///     羽翼升星
	public const int WING_LEVELUP = 5;
	///     羽翼宝石
	public const int WING_STONE = 6;
	///     羽翼精灵
	public const int WING_SOUL = 7;
	///     羽翼神魄
	public const int WING_GHOST = 8;
	///     宠物升星(置顶)
	public const int PET_STAR = 9;
	///     宠物飞升
	public const int PET_REINCARNATE = 10;
	///     重铸
	public const int CHEST = 11;
}	// end of class SystemActionType

/// <summary>
/// Codes 1 to 3 follow INVALID = 0, which is what a defaulted field holds.
/// </summary>
public class DailyFirstPayReturnType {
	public const int INVALID = 0;
	public const int SMONEY = 1;
	public const int BIND_SMONEY = 2;
	public const int MONEY = 3;
}	// end of class DailyFirstPayReturnType

/// <summary>
/// A UInt16 type code, two generic Int32 params, three Int32 reward amounts and a uint gift id, all
/// 0 after construction.
/// </summary>
public class ConditionParam : Struct {
	public const uint __VHASH__ = 1147258133U;
	public UInt16 type;
	public System.Int32 param1;
	public System.Int32 param2;
	public System.Int32 reward_money;
	public System.Int32 reward_smoney;
	public System.Int32 reward_bind_smoney;
	public uint dynamic_gift_id;

	public ConditionParam() {
	}
	public static readonly object[] __META__ = new object[] { (byte)OP.UI16, "type", (byte)OP.I32, "param1", (byte)OP.I32, "param2", (byte)OP.I32, "reward_money", (byte)OP.I32, "reward_smoney", (byte)OP.I32, "reward_bind_smoney", (byte)OP.UI32, "dynamic_gift_id" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class ConditionParam

public class PlayerActivityInst : Struct {
	public const uint __VHASH__ = 683760628U;
	public uint sequence_id;
	/// <summary>
	/// Both lists are null after the empty constructor. __META__ writes each one as ARRAY_REF
	/// followed by its element code, I32 or UI32.
	/// </summary>
	public List<int> values;
	public List<uint> rewarded_count;

	public PlayerActivityInst() {
	}
	public static readonly object[] __META__ = new object[] { (byte)OP.UI32, "sequence_id", (byte)OP.ARRAY_REF, (byte)OP.I32, "values", (byte)OP.ARRAY_REF, (byte)OP.UI32, "rewarded_count" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class PlayerActivityInst

public class OperatingActivityInst : Struct {
	public const uint __VHASH__ = 163457340U;
	///     活动编号(递增)
	public uint sequence_id;
	///     活动名称
	public string name;
	///     活动类型
	public UInt16 activity_type;
	///     活动/礼包开启时间
	public uint start_time;
	///     活动/礼包结束时间
	public uint finish_time;
	///     每日清空,会自动清空领奖记录
	public bool is_daily_reset;
	///     总共可领奖次数
	public System.Int32 get_reward_count;
	///     条件参数,如果为客户端活动,size = 1;如果为系统活动,size = condition.size();如果为每日首冲,size = 0;
	public List<ConditionParam> con_params;

	public OperatingActivityInst() {
	}
	/// <summary>
	/// con_params is written as ARRAY_REF, STRUCT_REF, the name, then typeof(ConditionParam), so
	/// the element Type comes after the name, as it does for a single struct field.
	/// </summary>
	public static readonly object[] __META__ = new object[] { (byte)OP.UI32, "sequence_id", (byte)OP.STRING, "name", (byte)OP.UI16, "activity_type", (byte)OP.UI32, "start_time", (byte)OP.UI32, "finish_time", (byte)OP.BOOLEAN, "is_daily_reset", (byte)OP.I32, "get_reward_count", (byte)OP.ARRAY_REF, (byte)OP.STRUCT_REF, "con_params", typeof(ConditionParam) };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class OperatingActivityInst
}	// end of namespace
