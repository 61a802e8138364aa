/*
 * Defines PvP and faction constants: bit-flag PvP modes, per-mode indexes, rule bits, signed
 * faction levels, and one PKit Struct for a faction level row. The mode flags and rule bits are
 * distinct powers of two, so they combine with bitwise OR and can be tested with AND. Each
 * PVPModeIndex n up to 6 lines up with the flag 1 << n.
 */
using System;
using PKit;
namespace TELNERIO.Common.PVP {
public class _ {
	/// <summary>
	/// PVP_NO_MODE = 0 is the empty set. For example, PVP_TEAM_MODE | PVP_JOB_MODE = 4 | 8 = 12,
	/// and 12 &amp; PVP_TEAM_MODE is nonzero.
	/// </summary>
	public const uint PVP_NO_MODE = 0U;
	public const uint PVP_PEACE_MODE = 1U;
	public const uint PVP_PUNISH_MODE = 2U;
	public const uint PVP_TEAM_MODE = 4U;
	public const uint PVP_JOB_MODE = 8U;
	public const uint PVP_MEDIUMGUILD_MODE = 16U;
	public const uint PVP_SLAUGHTER_MODE = 32U;
	public const uint PVP_BATTLEFIELD_MODE = 64U;
}	// end of class _

/// 中立派阵营类型
public class MGFactionType {
	/// <summary>
	/// These two codes equal Faction.EVIL and Faction.JUSTICE, and EVIL_1 and JUSTICE_1 in
	/// FactionType.
	/// </summary>
	public const System.Int32 JUSTICE = 1;
	public const System.Int32 EVIL = -1;
}	// end of class MGFactionType

public class FactionType {
	/// <summary>
	/// Signed levels run from -10 to 10 with JUSTICE_0 at 0. INVALID is 11, just above the range;
	/// it is declared int rather than Int32, which is the same type.
	/// </summary>
	public const System.Int32 EVIL_10 = -10;
	public const System.Int32 EVIL_9 = -9;
	public const System.Int32 EVIL_8 = -8;
	public const System.Int32 EVIL_7 = -7;
	public const System.Int32 EVIL_6 = -6;
	public const System.Int32 EVIL_5 = -5;
	public const System.Int32 EVIL_4 = -4;
	public const System.Int32 EVIL_3 = -3;
	public const System.Int32 EVIL_2 = -2;
	public const System.Int32 EVIL_1 = -1;
	public const System.Int32 JUSTICE_0 = 0;
	public const System.Int32 JUSTICE_1 = 1;
	public const System.Int32 JUSTICE_2 = 2;
	public const System.Int32 JUSTICE_3 = 3;
	public const System.Int32 JUSTICE_4 = 4;
	public const System.Int32 JUSTICE_5 = 5;
	public const System.Int32 JUSTICE_6 = 6;
	public const System.Int32 JUSTICE_7 = 7;
	public const System.Int32 JUSTICE_8 = 8;
	public const System.Int32 JUSTICE_9 = 9;
	public const System.Int32 JUSTICE_10 = 10;
	public const int INVALID = 11;
}	// end of class FactionType

/// 基本阵营类型
public class Faction {
	public const System.Int32 EVIL = -1;
	public const System.Int32 COMMON = 0;
	public const System.Int32 JUSTICE = 1;
}	// end of class Faction

public class PVPModeModule {
	/// <summary>
	/// Powers of two like the mode flags, so a rule set such as NOT_TEAM | NOT_JOB is 4 | 8 = 12.
	/// </summary>
	public const int FIRST_ATTACK = 1;
	public const int NOT_CAMP = 2;
	public const int NOT_TEAM = 4;
	public const int NOT_JOB = 8;
	public const int NOT_MEDIUMGUILD = 16;
	public const int ALL_PLAYER = 32;
	public const int BATTLEFIELD = 64;
}	// end of class PVPModeModule

public class PVPModeIndex {
	/// <summary>
	/// For n from 0 to 6, 1 &lt;&lt; n gives the flag of the same name in _, for example
	/// MEDIUMGUILD_MODE 4 gives 16, which is PVP_MEDIUMGUILD_MODE. CUSTOM_MODE 7 has no flag, and
	/// COUNT 8 is the number of indexes.
	/// </summary>
	public const int PEACE_MODE = 0;
	public const int PUNISH_MODE = 1;
	public const int TEAM_MODE = 2;
	public const int JOB_MODE = 3;
	public const int MEDIUMGUILD_MODE = 4;
	public const int SLAUGHTER_MODE = 5;
	public const int BATTLEFIELD_MODE = 6;
	public const int CUSTOM_MODE = 7;
	public const int COUNT = 8;
}	// end of class PVPModeIndex

/// <summary>
/// FactionLevel is Int16 and LevelValue is a signed Int32, while the caps and costs are uint. Both
/// strings start null after the empty constructor.
/// </summary>
public class Faction_Level : Struct {
	public const uint __VHASH__ = 172979689U;
	///阵营等级编号
	public Int16 FactionLevel;
	///阵营称号
	public string LevelName;
	///阵营等级所需阵营值
	public System.Int32 LevelValue;
	///ui中显示的该头衔最大人数
	public UInt16 LevelMemberCount;
	///开启阵营消息需消耗的金币
	public uint ChangeFactionMoney;
	///开启阵营消息需消耗的绑金
	public uint ChangeFactionSMoney;
	///单个角色最大阵营值
	public uint FactionValueMax;
	///单个角色最大功勋值
	public uint FactionCreditMax;
	///单个角色最大贡献值
	public uint FactionContributionMax;
	///头衔战斗力加成
	public uint FactionPower;
	///商店索引
	public UInt16 FactionShopID;
	///阵营头衔图片
	public string FactionLevelPicture;
	///阵营升级奖励
	public UInt16 FactionGiftID;

	public Faction_Level() {
	}
	public static readonly object[] __META__ = new object[] { (byte)OP.I16, "FactionLevel", (byte)OP.STRING, "LevelName", (byte)OP.I32, "LevelValue", (byte)OP.UI16, "LevelMemberCount", (byte)OP.UI32, "ChangeFactionMoney", (byte)OP.UI32, "ChangeFactionSMoney", (byte)OP.UI32, "FactionValueMax", (byte)OP.UI32, "FactionCreditMax", (byte)OP.UI32, "FactionContributionMax", (byte)OP.UI32, "FactionPower", (byte)OP.UI16, "FactionShopID", (byte)OP.STRING, "FactionLevelPicture", (byte)OP.UI16, "FactionGiftID" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class Faction_Level

}	// end of namespace
