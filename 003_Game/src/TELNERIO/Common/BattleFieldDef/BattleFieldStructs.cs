/*
 * Declares the data records and flag constants for battlefields, arena and challenge races. Each
 * record derives from Struct and answers two overrides: versionHash() returns the class's literal
 * __VHASH__, and metaData() returns its static __META__ array. That array lists every field as a
 * byte code followed by the field name, in declaration order, and the code is the same for every
 * field of the same C# type across these files. Records nest through the array:
 * BattleFieldMemberInfo carries a list of PropertyInfo and MemberInfo embeds a RoleArenaData, each
 * named by a trailing typeof. The plain constant classes hold either bit flags, read with &, or a
 * sequential status code, read with ==.
 */
using PKit;
using System.Collections.Generic;

namespace TELNERIO.Common.BattleFieldDef 
{
	//! @name Create by PKitGen from 戰場.xls
	//@{
	public class BattleFieldMatchTemplate : Struct
	{ 
		/// <summary>
		/// The hash is a literal, not computed from the fields. Adding, removing or retyping a
		/// field therefore leaves versionHash() unchanged unless this value is edited as well.
		/// </summary>
		public const uint __VHASH__ = 216509399u;
		//! 说明 NOTE
		public uint LevelRegion; 
		//! 匹配时间 NOTE
		//! 占位
		public short SinglePlayerMatchSpan;
		//! 组队匹配时间 NOTE
		//! 占位
		public short MultiplayerMatchSpan;

		/// <summary>
		/// Entries come in pairs, a byte code then the field name, in the order the fields are
		/// declared: 14 for the uint LevelRegion and 11 for both short spans. Any change to a
		/// field's name, type or position must be mirrored here.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)14, "LevelRegion", (byte)11, "SinglePlayerMatchSpan", (byte)11, "MultiplayerMatchSpan" };

		public override uint versionHash() { return __VHASH__; }
		/// <summary>
		/// Returns the shared static array itself, not a copy, so a caller that writes into it
		/// alters the metadata seen through every instance.
		/// </summary>
		public override object[] metaData() { return __META__; }
	};
	//@}

}

namespace TELNERIO.Common.BattleFieldDef
{
	//! @name Create by PKitGen from 积分挑战.xls
	//@{
	public class BattleFieldChallengeAgainst : Struct
	{ 
		public const uint __VHASH__ = 3895687557u;
		//! 积分挑战目标战场ID NOTE
		//! 找对应战场ID
		public ushort ID; 
		//! 积分挑战目标排名 NOTE
		//! 改成排名即可
		public ushort RankingNumber; 

		/// <summary>
		/// Both fields are ushort, hence code 12 twice; these two pairs are the whole layout of the
		/// record.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "ID", (byte)12, "RankingNumber" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
	//@}

}

namespace TELNERIO.Common.BattleFieldDef 
{
	//! @name Create by PKitGen from 积分竞技.xls
	//@{
	public class BattleFieldResultDisplay : Struct
	{ 
		public const uint __VHASH__ = 420689664u;
		//! 战场ID NOTE
		public ushort BattlefieldID; 
		//! 列ID  索引
		//! 标题ID  需要索引
		public ushort ColumnID; 
		//! 列序号 NOTE
		//! 标识列的顺序
		public string ColumnName; 
		//! 列宽度 NOTE
		//! 标识该列的显示宽度
		public float ColumnWidth; 

		/// <summary>
		/// Four pairs in declaration order: two ushort ids (12), the string ColumnName (31) and the
		/// float ColumnWidth (21), the only float field in this file.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "BattlefieldID", (byte)12, "ColumnID", (byte)31, "ColumnName", (byte)21, "ColumnWidth" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
	//@}

}

namespace TELNERIO.Common.BattleFieldDef 
{
	/// <summary>
	/// Element type of BattleFieldMemberInfo.property_infos: a ushort type, limited to 0–65535,
	/// beside a signed int value that may be negative.
	/// </summary>
	public class PropertyInfo : Struct
	{ 
		public const uint __VHASH__ = 4195021440u;
		//! 属性类型
		//! 类型 索引
		public ushort type; 
		//! 属性值
		public int value; 

		public static readonly object[] __META__ = new object[] { (byte)12, "type", (byte)13, "value" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldDef 
{
	public class BattleFieldMemberInfo : Struct
	{ 
		public const uint __VHASH__ = 216725632u;
		//! 角色ID
		public ulong role_id; 
		//! 角色名
		public string role_name; 
		//! 公会名
		//! 目前非公会成员, 为空, 客户端处理
		public string guild_name; 
		//! 属性
		public List<PropertyInfo> property_infos; 

		/// <summary>
		/// The list field takes four entries: 111 and 102 before its name and typeof(PropertyInfo)
		/// after it. MemberInfo's single embedded record, by contrast, uses 102 and a typeof but no
		/// 111.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "role_id", (byte)31, "role_name", (byte)31, "guild_name", (byte)111, (byte)102, "property_infos", typeof(PropertyInfo) };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldDef 
{
	public class BattleFieldArenaNpc : Struct
	{ 
		public const uint __VHASH__ = 2644746647u;
		//! 分组ID
		public ushort GroupID; 
		//! 等级段1
		public ushort LevelMin; 
		//! 等级段2
		public ushort LevelMax; 
		//! Npc真实ID
		public ushort NPCID; 

		/// <summary>
		/// All four fields are ushort and tagged 12, so a level band from LevelMin to LevelMax
		/// cannot reach above 65535.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "GroupID", (byte)12, "LevelMin", (byte)12, "LevelMax", (byte)12, "NPCID" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}
namespace TELNERIO.Common.BattleFieldInstDef 
{
	/// <summary>
	/// Single-bit flags that combine in one int: a race both registered and snapshotted holds 1 | 2
	/// = 3, and (status &amp; IS_COMBAT_FINISH) != 0 tests the third bit alone.
	/// </summary>
	public class SeasonRaceStatusMask 
	{
		public const int IS_REGISTERED = (1 << 0);
		public const int IS_SNAPSHOTED = (1 << 1);
		public const int IS_COMBAT_FINISH = (1 << 2);
	};

	public class ChampionStatus
	{
		public const int INVALID = 0;
		public const int VICE_CHAMPION_LEFT = (1 << 0);
		public const int VICE_CHAMPION_RIGHT = (1 << 1);
		/// <summary>
		/// MASK_CHAMPION is 1 | 2 = 3, so status &amp; MASK_CHAMPION yields 0 (INVALID), 1, 2 or 3
		/// and drops any higher bits.
		/// </summary>
		public const int MASK_CHAMPION = (VICE_CHAMPION_LEFT | VICE_CHAMPION_RIGHT);
	};

	public class ChallengeRoleStatus
	{
		public const int INVALID = 0;
		public const int COMBAT_RESULT_WIN  = (1 << 0);
		public const int COMBAT_RESULT_LOSE = (1 << 1);
		public const int COMBAT_RESULT_NONE = 3;
		/// <summary>
		/// COMBAT_RESULT_NONE already equals WIN | LOSE, so this mask is 3 and covers only the low
		/// two bits. REGISTER_MASK sits on bit 2 outside it, so one value can hold both: 4 | 1 = 5,
		/// and 5 &amp; 3 = 1 reads back as WIN.
		/// </summary>
		public const int COMBAT_RESULT_MASK = (COMBAT_RESULT_WIN | COMBAT_RESULT_LOSE | COMBAT_RESULT_NONE);
		public const int REGISTER_MASK = (1 << 2);
	};

	/// <summary>
	/// Sequential codes, not bits, so compare them with ==. A bit test would mislead, because
	/// COMBAT (3) &amp; PREPARE (2) = 2 is nonzero.
	/// </summary>
	public class BattleFieldStatus
	{
		public const int INVALID = 0;
		public const int WAIT    = 1;
		public const int PREPARE = 2;
		public const int COMBAT  = 3;
		public const int END     = 4;
	};
}

namespace TELNERIO.Common.BattleFieldInstDef 
{
	public class RoleData : Struct
	{ 
		public const uint __VHASH__ = 2033477699u;
		//! 角色ID
		public ulong role_id; 
		//! 惩罚 (秒)
		public uint punish_overtime; 

		/// <summary>
		/// role_id is the 64-bit ulong (16) used for role ids throughout these records;
		/// punish_overtime is a uint (14) and so cannot be negative.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "role_id", (byte)14, "punish_overtime" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldInstDef 
{
	public class RoleArenaData : Struct
	{ 
		public const uint __VHASH__ = 3866514797u;
		//! 角色ID
		public ulong role_id; 
		//! 积分竞技积分
		public int point; 
		//! 3vs3信用积分
		public int credit_3vs3; 
		//! 6vs6信用积分
		public int credit_6vs6; 
		//! 日竞技场次数
		public int daily_3vs3_race_count; 
		//! 日竞技场次数
		public int daily_6vs6_race_count; 
		//! 周竞技场次数
		public int weekly_3vs3_race_count; 
		//! 周竞技场次数
		public int weekly_6vs6_race_count; 
		//! 周积分增长
		public int weekly_gain_point; 
		//! 赛季竞技场次数
		public int season_3vs3_race_count; 
		//! 赛季竞技场次数
		public int season_6vs6_race_count; 
		//! 赛季竞技胜场次
		public int season_3vs3_win_count; 
		//! 赛季竞技平局次数
		public int season_3vs3_draw_count; 
		//! 赛季竞技失败次数
		public int season_3vs3_lose_count; 
		//! 赛季竞技胜场次
		public int season_6vs6_win_count; 
		//! 赛季竞技平局次数
		public int season_6vs6_draw_count; 
		//! 赛季竞技失败次数
		public int season_6vs6_lose_count; 
		//! 赛季连败次数
		public int season_continue_unwin_race_count; 

		/// <summary>
		/// Eighteen pairs: the ulong role_id first, then seventeen int counters all tagged 13.
		/// Their order must match the field order above, because the codes alone cannot tell the
		/// counters apart.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			(byte)16, "role_id",
			(byte)13, "point",
			(byte)13, "credit_3vs3",
			(byte)13, "credit_6vs6",
			(byte)13, "daily_3vs3_race_count",
			(byte)13, "daily_6vs6_race_count",
			(byte)13, "weekly_3vs3_race_count",
			(byte)13, "weekly_6vs6_race_count",
			(byte)13, "weekly_gain_point",
			(byte)13, "season_3vs3_race_count",
			(byte)13, "season_6vs6_race_count",
			(byte)13, "season_3vs3_win_count",
			(byte)13, "season_3vs3_draw_count",
			(byte)13, "season_3vs3_lose_count",
			(byte)13, "season_6vs6_win_count",
			(byte)13, "season_6vs6_draw_count",
			(byte)13, "season_6vs6_lose_count",
			(byte)13, "season_continue_unwin_race_count" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldInstDef 
{
	public class ChallengeGlobal : Struct
	{ 
		public const uint __VHASH__ = 1825616078u;
		//! 额外的比赛时间
		public uint extra_race_time; 
		//! 当前赛季比赛时间
		public uint cur_season_race_time; 
		//! 上赛季比赛时间
		public uint last_season_race_time; 
		//! 当前赛季比赛状态
		public uint cur_season_race_status; 
		//! 上赛季比赛状态
		public uint last_season_race_status; 

		/// <summary>
		/// Five uint fields all tagged 14: extra_race_time, then a time and a status each for the
		/// current and previous season.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)14, "extra_race_time", (byte)14, "cur_season_race_time", (byte)14, "last_season_race_time", (byte)14, "cur_season_race_status", (byte)14, "last_season_race_status" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldInstDef 
{
	public class ChallengeRoleData : Struct
	{ 
		public const uint __VHASH__ = 636498332u;
		//! 角色ID
		public ulong role_id; 
		//! 邀战次数
		public int invite_count; 

		/// <summary>
		/// invite_count is a signed int (13), so nothing in the type keeps it from going below
		/// zero.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "role_id", (byte)13, "invite_count" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldInstDef 
{
	public class ChampionInfo : Struct
	{
		public const uint __VHASH__ = 408738048u;
		public ulong role_id;
		public string role_name;
		public uint status;
		public int appoint_count;
		public int ban_speak_count;
		public uint expire_time;

		/// <summary>
		/// role_id and role_name are followed by uint and int fields interleaved: status and
		/// expire_time are tagged 14, the two counters 13.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "role_id", (byte)31, "role_name", (byte)14, "status", (byte)13, "appoint_count", (byte)13, "ban_speak_count", (byte)14, "expire_time" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldInstDef 
{
	public class ChallengeRaceRoleInfo : Struct
	{
		public const uint __VHASH__ = 2366365938u;
		public ulong role_id;
		public string role_name;
		public uint status;

		/// <summary>
		/// Same first three codes as ChampionInfo, so both records read role_id, role_name and a
		/// uint status in the same order.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "role_id", (byte)31, "role_name", (byte)14, "status" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldInstDef 
{
	public class ChallengeRaceRoleRank : Struct
	{
		public const uint __VHASH__ = 1514288278u;
		public ulong role_id;
		public uint rank;

		/// <summary>
		/// rank is a uint (14), so it holds 0 and up, with no negative value.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "role_id", (byte)14, "rank" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldInstDef 
{
	public class MemberInfo : Struct
	{
		public const uint __VHASH__ = 2418280174u;
		public uint acc_id;
		public ulong role_id;
		public string role_name;
		public bool is_register;
		public int match_point;
		public RoleArenaData arena_data;
		public int challenge_invite_rank;

		/// <summary>
		/// arena_data embeds a whole RoleArenaData, marked by 102 before its name and
		/// typeof(RoleArenaData) after it. That gives fifteen entries for seven fields, with the
		/// bool is_register tagged 1.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)14, "acc_id", (byte)16, "role_id", (byte)31, "role_name", (byte)1, "is_register", (byte)13, "match_point", (byte)102, "arena_data", typeof(RoleArenaData), (byte)13, "challenge_invite_rank" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BattleFieldInstDef 
{
	public class ChampionBanSpeakRole : Struct
	{
		public const uint __VHASH__ = 2661392338u;
		public ulong role_id;
		public string role_name;
		public uint expire_time;

		/// <summary>
		/// Carries role_id, role_name and expire_time with the same codes as ChampionInfo, but
		/// without its status and counters.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "role_id", (byte)31, "role_name", (byte)14, "expire_time" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

//@}
