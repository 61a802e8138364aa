/*
 * Defines the leaderboard code tables and the records for rows, templates, rewards and activities.
 * The constant classes give period, board, tag and reward types as int values, and several end in
 * a MAX one past their last entry. Each record derives from Struct and returns its literal
 * __VHASH__ through versionHash() and its static __META__ array through metaData(); the array
 * gives a byte code then the field name, in declaration order. BillboardActivity2 holds a list of
 * Activity2Condition, and BillboardRoleDataEx embeds an equipment display record; the array names
 * both with a trailing typeof.
 */
using System;
using System.Collections.Generic;

using PKit;

namespace TELNERIO.Common.BillboardDef
{
	// 排行榜类定义
	public class @_ 
	{
		public const ushort BILLBOARD_ROWS_PER_PAGE = 5; // 每一排行榜每一页显示的榜单项数 NOTE: 填0则客户端采用默认值
	};

	// 排行榜周期类型
	public class BillboardPeriodType 
	{
		public const int NONE = 0;
		public const int REALTIME = 1;
		public const int WEEKLY = 2;
		/// <summary>
		/// MAX is one past WEEKLY, so an array sized MAX has slots 0–2, with slot 0 falling to
		/// NONE.
		/// </summary>
		public const int MAX = 3;
	};

	// 排行榜类型
	public class BillboardType 
	{
		/// <summary>
		/// Values come in groups with gaps (1–3, 21, 41–44, then 51–113). They are not dense from 1
		/// and cannot be walked as one contiguous range below 51.
		/// </summary>
		public const int NONE = 0;
		//! 玩家排行榜
		public const int ROLE_COMBAT_VALUE_0 = 1;
		/// <summary>
		/// ROLE_LEVEL_0 is 2, but ROLE_LEVEL_1 to ROLE_LEVEL_6 run from 57 to 62, so suffix n is
		/// not ROLE_LEVEL_0 + n. For n = 3 that sum gives 5, which matches no constant, while
		/// ROLE_LEVEL_3 is 59.
		/// </summary>
		public const int ROLE_LEVEL_0 = 2;
		public const int ROLE_MONEY_0 = 3;
		//! 公会排行榜
		public const int MG_MEMBER_LEVEL = 21;
		//! 阵营排行榜
		public const int FACTION_JUSTICE = 41;
		public const int FACTION_EVIL = 42;
		public const int FACTION_CONTRIBUTION_JUSTICE = 43;
		public const int FACTION_CONTRIBUTION_EVIL = 44;
		//! 机器人天梯排位赛
		public const int LADDER_RANK = 51;
		//! 七大队天梨
		public const int FACTION = 52;
		//! 坐骑宝石总等级
		public const int MOUNT_GEM_TOTAL_LEVEL = 53;
		//！骑乘强化总等级
		public const int RIDE_TOTAL_STRENGTHEN_LEVEL = 54;

		//! 活动排行榜
		public const int ACTIVITY_RECHARGE = 55;
		//! 玩家伙伴排行榜
		public const int ROLE_PET_MAX_COMBAT_VALUE = 56;

		//! 角色等级-职业排行
		public const int ROLE_LEVEL_1 = 57; //铁血刀客
		public const int ROLE_LEVEL_2 = 58; //为所欲为
		public const int ROLE_LEVEL_3 = 59; //烈殇猎手
		public const int ROLE_LEVEL_4 = 60; //九转雷华
		public const int ROLE_LEVEL_5 = 61; //麒麟仙子
		public const int ROLE_LEVEL_6 = 62; //傲雪冰莲

		/// <summary>
		/// Each group of seven from here on (suffix 0–6) is contiguous, so suffix n is the group's
		/// _0 value plus n: ROLE_EQUIP_0 + 3 = 73 = ROLE_EQUIP_3.
		/// </summary>
		public const int ROLE_EF_MAX_0 = 63;
		public const int ROLE_EF_MAX_1 = 64;
		public const int ROLE_EF_MAX_2 = 65;
		public const int ROLE_EF_MAX_3 = 66;
		public const int ROLE_EF_MAX_4 = 67;
		public const int ROLE_EF_MAX_5 = 68;
		public const int ROLE_EF_MAX_6 = 69;
		//! 角色装备战力排行
		public const int ROLE_EQUIP_0 = 70;
		public const int ROLE_EQUIP_1 = 71;
		public const int ROLE_EQUIP_2 = 72;
		public const int ROLE_EQUIP_3 = 73;
		public const int ROLE_EQUIP_4 = 74;
		public const int ROLE_EQUIP_5 = 75;
		public const int ROLE_EQUIP_6 = 76;
		//! 角色荣誉排行
		public const int ROLE_FAME_0 = 77;
		public const int ROLE_FAME_1 = 78;
		public const int ROLE_FAME_2 = 79;
		public const int ROLE_FAME_3 = 80;
		public const int ROLE_FAME_4 = 81;
		public const int ROLE_FAME_5 = 82;
		public const int ROLE_FAME_6 = 83;
		//! 角色阵贡排行
		public const int ROLE_CONTRIBUTION_0 = 84;
		public const int ROLE_CONTRIBUTION_1 = 85;
		public const int ROLE_CONTRIBUTION_2 = 86;
		public const int ROLE_CONTRIBUTION_3 = 87;
		public const int ROLE_CONTRIBUTION_4 = 88;
		public const int ROLE_CONTRIBUTION_5 = 89;
		public const int ROLE_CONTRIBUTION_6 = 90;
		//! 伙伴等级排行
		public const int PET_LEVEL = 91;
		//! 伙伴社会阅历排行
		public const int PET_SOCIAL_LEVEL = 92;
		//! 活动榜单
		public const int MG_FUND = 93;
		public const int MG_TECH = 94;
		public const int INVITE_COUNT = 95;
		//! 竞技场积分3v3
		public const int CREDIT_3VS3 = 96;
		//! 竞技场积分6v6
		public const int CREDIT_6VS6 = 97;
		//! 公会豪侠排行版
		public const int MG_MEMBER_WEIGHT = 98;
		//! 英魂积分
		public const int SONG_JIN_SCORE = 99;
		//! 按职业的战斗能量
		public const int ROLE_ATTACK_0 = 100;
		public const int ROLE_ATTACK_1 = 101;
		public const int ROLE_ATTACK_2 = 102;
		public const int ROLE_ATTACK_3 = 103;
		public const int ROLE_ATTACK_4 = 104;
		public const int ROLE_ATTACK_5 = 105;
		public const int ROLE_ATTACK_6 = 106;
		//! 角色战力（全部装备，符文，宝石，附魔混合计算）
		public const int ROLE_FIGHT_0 = 107;
		public const int ROLE_FIGHT_1 = 108	;
		public const int ROLE_FIGHT_2 = 109;
		public const int ROLE_FIGHT_3 = 110;
		public const int ROLE_FIGHT_4 = 111;
		public const int ROLE_FIGHT_5 = 112;
		public const int ROLE_FIGHT_6 = 113;
		/// <summary>
		/// MAX is 114, one past ROLE_FIGHT_6, so an array of MAX entries has a slot for every value
		/// above, gaps included.
		/// </summary>
		public const int MAX = 114;
	}

	//! 排行榜关联对象类型
	public class BillboardTagType 
	{
		public const int NONE = 0;
		public const int ROLE = 1;
		public const int PET = 2;
		public const int MEDIUMGUILD = 3;
		public const int FACTION = 4;
	};

	//! 排行榜奖励类型
	public class BillboardRewardType 
	{
		public const int NONE = 0;
		public const int ROLE_INVITE = 1;	//! 增加角色邀战次数
		public const int SMONEY = 2;	//! 神玉
		public const int SONG_JIN_TITLE = 3;	//! 英魂称号
		public const int TITLE = 4;	//! 普通称号
		/// <summary>
		/// MAX is one past TITLE, leaving 1–4 as the reward types other than NONE.
		/// </summary>
		public const int MAX = 5;
	};
}

namespace TELNERIO.Common.BillboardDef
{
	public class BillboardRoleData : Struct
	{
		public const uint __VHASH__ = 2938740525u;
		public string role_name;
		public ushort job;				//! 职业类型
		public int value;				

		/// <summary>
		/// job is a ushort (12) and value a signed int (13), so a row's ranking value may be
		/// negative.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)31, "role_name", (byte)12, "job", (byte)13, "value" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BillboardDef
{
	public class BillboardPetData : Struct
	{
		public const uint __VHASH__ = 124613418u;
		public ushort pet_template_id;			//！伙伴模板ID
		public string owner_name;				//! 拥有者名字
		public int value;				

		/// <summary>
		/// Same shape as BillboardRoleData with a ushort and a string in swapped order; the codes
		/// follow each class's own declaration order.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "pet_template_id", (byte)31, "owner_name", (byte)13, "value" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BillboardDef
{
	public class BillboardMGData : Struct
	{
		public const uint __VHASH__ = 3051211279u;
		public string mg_name;			
		public string leader_name;	
		public short mg_faction_level;	//! 公会阵营等级
		public int value;				

		/// <summary>
		/// mg_faction_level is the only short (11) and comes before value.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)31, "mg_name", (byte)31, "leader_name", (byte)11, "mg_faction_level", (byte)13, "value" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BillboardDef
{
	public class BillboardFactionData : Struct
	{
		public const uint __VHASH__ = 750788385u;
		public string role_name;		//! 团长名字
		public int value;				//! 战胜对方的个数		
		public short faction_level;	//! 阵营等级			

		/// <summary>
		/// Here value precedes faction_level in both the declarations and the array, the reverse of
		/// BillboardMGData. Each array must follow its own class's field order, not a shared
		/// pattern.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)31, "role_name", (byte)13, "value", (byte)11, "faction_level" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}


namespace TELNERIO.Common.BillboardDef
{
	public class BillboardTemplate : Struct
	{ 
		public const uint __VHASH__ = 931415048u;
		//! 排行榜标签 Relation FK=排行榜内容
		//! 索引
		public ushort TagID; 
		//! 时间周期类型
		public ushort PeriodType; 
		//! 等级段1
		public ushort Level1; 
		//! 等级段名字1
		public string LevelName1; 
		//! 等级段2
		public ushort Level2; 
		//! 等级段名字2
		public string LevelName2; 
		//! 排行榜类型
		public ushort Type; 
		//! 奖励ID
		public ushort RewardID; 
		//! 排行榜变量内容1
		public string ContentName1; 
		//! 排行榜变量内容2
		public string ContentName2; 
		//! 排行榜变量内容3
		public string ContentName3; 
		//! 奖励有效等级
		//! 上下线增加天数
		public short GiftPeriod; //NOTE

		/// <summary>
		/// Twelve pairs. GiftPeriod is the only short (11) and must keep its place after
		/// ContentName3; every other number field is a ushort tagged 12.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			(byte)12, "TagID",
			(byte)12, "PeriodType",
			(byte)12, "Level1",
			(byte)31, "LevelName1",
			(byte)12, "Level2",
			(byte)31, "LevelName2",
			(byte)12, "Type",
			(byte)12, "RewardID",
			(byte)31, "ContentName1",
			(byte)31, "ContentName2",
			(byte)31, "ContentName3",
			(byte)11, "GiftPeriod" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BillboardDef
{
	public class BillboardRewardTemplate : Struct
	{ 
		public const uint __VHASH__ = 924297206u;
		//! 排行榜奖励ID
		//! 索引
		public ushort RewardID; 
		//! 排行开始名次
		//! 索引
		public ushort StartRanking; 
		//! 排行结束名次
		//! 索引
		public ushort OverRanking; 
		//! 系统邮件ID
		//! 跨表引用: [系统邮件](系统邮件)
		public ushort MailID; 
		//! 奖励类型
		public ushort RewardType; 
		//! 奖励内容
		//! 跨表引用: [道具表](道具表)
		public int RewardValue; 

		/// <summary>
		/// Each row spans ranks from StartRanking to OverRanking for one RewardID. Both are ushort,
		/// so ranks above 65535 cannot be written. RewardValue is the only int (13).
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "RewardID", (byte)12, "StartRanking", (byte)12, "OverRanking", (byte)12, "MailID", (byte)12, "RewardType", (byte)13, "RewardValue" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BillboardDef
{
	public class BillboardRoleDataEx : Struct
	{
		public const uint __VHASH__ = 3384929490u;
		public ulong role_id;		//角色Id
		public string name;		//! 角色名字
		public TELNERIO.Common.ItemDataDef.EquipDisplayInfo equip_disp_info;		//! 角色装备
		public ushort wing_level;		//! 翅膀等级
		public ushort job;				//! 职业类型
		public int value;				//! 排行值

		/// <summary>
		/// equip_disp_info is an embedded record, marked by 102 before its name and
		/// typeof(TELNERIO.Common.ItemDataDef.EquipDisplayInfo) after it. That gives thirteen
		/// entries for six fields.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "role_id", (byte)31, "name", (byte)102, "equip_disp_info", typeof(TELNERIO.Common.ItemDataDef.EquipDisplayInfo), (byte)12, "wing_level", (byte)12, "job", (byte)13, "value" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BillboardDef
{
	public class BillboardMGDataEx : Struct
	{
		public const uint __VHASH__ = 4027866231u;
		public ulong mg_id;		//! 公会ID
		public string mg_name;		//! 公会名字
		public string mg_leader_name;	//! 会长名字
		public ushort mg_faction;	//! MG副本成就完成度

		/// <summary>
		/// mg_id is the 64-bit ulong (16); the two names are strings (31) and mg_faction a ushort
		/// (12).
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)16, "mg_id", (byte)31, "mg_name", (byte)31, "mg_leader_name", (byte)12, "mg_faction" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BillboardDef
{
	public class Activity2Condition : Struct
	{
		public const uint __VHASH__ = 2044359283u;
		public ushort billboard_rank;		//! 奖励排名
		public uint dynamic_gift_id;		//! 新版奖励ID

		/// <summary>
		/// Pairs a ushort rank (12) with a uint gift id (14); BillboardActivity2 keeps a list of
		/// these rows.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "billboard_rank", (byte)14, "dynamic_gift_id" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BillboardDef 
{
	public class BillboardActivity2 : Struct
	{ 
		public const uint __VHASH__ = 417709927u;
		//! 活动ID
		public uint sequence_id; 
		//! 活动名称NOTE
		//! 供客户端显示
		public string activity_name; 
		//! 榜单类型NOTE
		//! 供客户端查询
		public ushort billboard_type; 
		//! 活动起始时间NOTE
		//! <yyyy-mm-dd hh:mm:ss>
		public uint start_time; 
		//! 活动结束时间NOTE
		//! <yyyy-mm-dd hh:mm:ss>
		public uint finish_time; 
		//! 界面表现周期时间NOTE
		//! <yyyy-mm-dd hh:mm:ss>
		public uint client_show_over_time; 
		//! 礼包发放条件   
		//! 有多少条件 返回多少条件
		public List<Activity2Condition> conditions; 

		/// <summary>
		/// The list entry is 111, 102, the name and typeof(Activity2Condition), last in the array
		/// as in the declarations. The three time fields are stored as uint (14).
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			(byte)14, "sequence_id",
			(byte)31, "activity_name",
			(byte)12, "billboard_type",
			(byte)14, "start_time",
			(byte)14, "finish_time",
			(byte)14, "client_show_over_time",
			(byte)111, (byte)102, "conditions", typeof(Activity2Condition) };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

namespace TELNERIO.Common.BillboardDef
{
	public class BillboardActivityRoleData : Struct
	{
		public const uint __VHASH__ = 1454792182u;
		public string role_name;		//!角色名称
		public int value;				//! 排行值

		/// <summary>
		/// Only a string name and an int ranking value (13), with no role id.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)31, "role_name", (byte)13, "value" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}

//@}
