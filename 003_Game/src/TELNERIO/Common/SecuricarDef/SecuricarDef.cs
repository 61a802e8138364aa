/*
 * Constants for the securicar feature: a level cap and a formula id, operation codes, and result
 * codes in which 0 means success.
 */
using System;
using System.Runtime.InteropServices;

using PKit;
using SCL;

namespace TELNERIO.Common.SecuricarDef {

public class _ {
	public const UInt16 MAX_SECURICAR_LEVEL = 5;
	public const UInt16 REFRESH_SECURICAR_FORMULA_ID = 621;
}

public class SecuricarOptType {
	public const int INVALID = 0;
	public const int SECURICAR_BUY = 1; // 每日首次免费次数用完后，购买一次
	public const int SECURICAR_REFRESH = 2; // 每日首次免费次数用完后, 随机刷新等级
	public const int SECURICAR_START = 3; // 点击安全押镖但未完成时（开始押镖）
	public const int SECURICAR_GIVE_UP = 4; // 点击放弃押镖
	public const int SECURICAR_FINISH = 5; // 点击押镖结束，完成押镖工作
	public const int SECURICAR_FLY = 6; // 点击飞往押镖任务
	/// <summary>
	/// MAX is one past SECURICAR_FLY (6).
	/// </summary>
	public const int MAX = 7;
}

/// <summary>
/// There is no INVALID code, and 0 is SUCCESS, so an int result that was never assigned reads as
/// success.
/// </summary>
public class SecuricarResultCode {
	public const int SUCCESS = 0;
	public const int FAIL_SMONEY_LIMIT = 1; // 银两不足
	public const int FAIL_COUNT_LIMIT = 2; // 当日租用次数用完
	public const int FAIL_ROLE_LEVEL_LIMIT = 3; // 角色等级不够
	public const int FAIL_NPC_DIST_LIMIT = 4; // 押镖NPC之间的距离太远
	public const int FAIL_INVALID_NPC = 5; // 无效的押镖NPC
	public const int FAIL_INVALID_MAP = 6; // 无效的地图
	public const int FAIL_IN_SECURICAR = 7; // 正在押镖任务中
	public const int FAIL_OFF_SECURICAR = 8; // 不在押镖任务中
	public const int FAIL_VIP_LIMIT = 9; // VIP账号没有租用押镖权限
}

}
