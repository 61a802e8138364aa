/*
 * Codes and records for the seal feature. SealOpType lists the operations, ExceedCostType the two
 * cost kinds, and SealResultCode the outcome of an operation. SealData holds a role's level,
 * sub-level and expiry time. SealTemplate and SealLevelUpTemplate describe per-faction, per-level
 * costs, requirements and success rates. SealData4SL pairs a role_id with a nested SealData.
 */
using System;

using PKit;
using SCL;

namespace TELNERIO.Common.SealDef {
public class SealOpType {
	public const int INVALID = 0;
	public const int RAISE_SUB_LEVEL = 1; // 提升子级数
	public const int RAISE_LEVEL = 2; // 提升主级别
	public const int ACTIVIATE = 3; // 激活勋印
	public const int EXCEED = 4; // 超越
	/// <summary>
	/// MAX is one past EXCEED (4), so the named operations run from 1 to 4.
	/// </summary>
	public const int MAX = 5;
}

public class ExceedCostType {
	public const int INVALID = 0;
	public const int SMONEY = 1; // 银两
	public const int FACTION_CREDIT = 2; // 政声
}

/// <summary>
/// SUCCESS is 1 here because 0 is INVALID, unlike ReincarnationResultType and SecuricarResultCode,
/// which use 0 for success. A zero result must not be read as success. MAX is one past the last
/// code, 14.
/// </summary>
public class SealResultCode {
	public const int INVALID = 0;
	public const int SUCCESS = 1; // 成功
	public const int FAIL_SMONEY_LIMIT = 2; // 银两不足
	public const int FAIL_FACTION_CREDIT_LIMIT = 3; // 政声不足
	public const int FAIL_ROLE_LEVEL_LIMIT = 4; // 角色等级不够（激活勋印）
	public const int FAIL_ITEM_LIMIT = 5; // 物品不足（突破失败）
	public const int FAIL_UNACTIVE = 6; // 未激活该级勋印（激活勋印）
	public const int FAIL_EXPIRE = 7; // 该级勋印已过期（激活勋印）
	public const int FAIL_FULL_SUB_LEVEL = 8; // 子级已满（提升子级）
	public const int FAIL_FULL_LEVEL = 9; // 级别已满（级别突破）
	public const int FAIL_BAD_LUCK = 10; // 运气差（级别突破）
	public const int FAIL_HAS_BEEN_ACTIVE = 11; // 该级勋印已经激活
	public const int FAIL_FACTION_LEVEL_LIMIT = 12; // 阵营等级不够（激活勋印、提升子级、级别突破）
	public const int FAIL_SUB_LEVEL_LIMIT = 13; // 前置子级不够（激活勋印）
	public const int FAIL_LEVEL_LIMIT = 14; // 前置级别不够（激活勋印）
	public const int MAX = 15;
}

public class SealData : PKit.Struct {
	public const uint __VHASH__= 3492336481; 
	public UInt16 level;
	public UInt16 sub_level;
	public uint expire_time;
	// ------ meta data versionHash: 3492336481
	public static readonly object[] __META__ = {(byte)12, "level", (byte)12, "sub_level", (byte)14, "expire_time" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// Both costs are signed int, and Faction is signed while Level is unsigned.
/// </summary>
public class SealTemplate : PKit.Struct {
	public const uint __VHASH__= 1246513714; 
	public Int16 Faction; // 阵营
	public UInt16 Level; // 等级
	public string Name; // 名称
	public UInt16 CombatID; // 战斗属性ID
	public int ConsumeFactionCredit; // 消耗政声
	public int ConsumeSmoney; // 消耗银两
	public string Picture; // 主动技能Icon
	// ------ meta data versionHash: 1246513714
	public static readonly object[] __META__ = {(byte)11, "Faction", (byte)12, "Level", (byte)31, "Name", (byte)12, "CombatID", (byte)13, "ConsumeFactionCredit", (byte)13, "ConsumeSmoney", (byte)31, "Picture" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

public class SealLevelUpTemplate : PKit.Struct {
	public const uint __VHASH__= 4076613782; 
	public UInt16 Type; // 子级或等级
	public Int16 Faction; // 阵营
	public UInt16 Level;
	public UInt16 ReqRoleLevel; // 需求人物等级
	public Int16 ReqFactionLevel; // 需求阵营等级
	public UInt16 ReqLevel; // 需要等级（主级提升时需要，子级提升时为0）
	public UInt16 ReqSubLevel; // 需求子级数（激活时需要，子级提升为0）
	public int ConsumeFactionCredit; // 消耗政声
	public UInt16 ConsumeItemID; // 突破石物品ID
	public UInt16 ConsumeItemCount; // 突破石物品数量
	public UInt16 ResultLevel; // 结果等级
	/// <summary>
	/// Worked example: 2500 / 10000 = 0.25, a 25% chance; 10000 gives 1.0 and 0 gives 0.
	/// </summary>
	public UInt16 SuccessRate; // 成功率（0-10000 对应万分比换算为浮点0-1）
	// ------ meta data versionHash: 4076613782
	public static readonly object[] __META__ = {
(byte)12, "Type", 
(byte)11, "Faction", 
(byte)12, "Level", 
(byte)12, "ReqRoleLevel", 
(byte)11, "ReqFactionLevel", 
(byte)12, "ReqLevel", 
(byte)12, "ReqSubLevel", 
(byte)13, "ConsumeFactionCredit", 
(byte)12, "ConsumeItemID", 
(byte)12, "ConsumeItemCount", 
(byte)12, "ResultLevel", 
(byte)12, "SuccessRate"
	};
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// Nests a SealData, so the data entry in __META__ carries typeof(SealData) after its name.
/// </summary>
public class SealData4SL : PKit.Struct {
	public const uint __VHASH__= 1465074130; 
	public UInt64 role_id;
	public SealData data;
	// ------ meta data versionHash: 1465074130
	public static readonly object[] __META__ = {(byte)16, "role_id", (byte)102, "data", typeof(SealData) };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

}
