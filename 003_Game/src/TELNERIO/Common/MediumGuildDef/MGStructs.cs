/*
 * Defines the integer code tables for guild operations and the record classes that carry guild
 * data. The code tables cover results, operation kinds, status and permission bits, relations,
 * manor NPCs, donations, titles, initial values, activities and war types. Each record class
 * derives from the PKit Struct base. It pairs its public fields with a static __META__ array of
 * type tags and field names, plus a literal __VHASH__ constant; its overrides metaData() and
 * versionHash() simply return these. Every code table starts with 0 for "none" or "invalid". The
 * codes are plain int constants rather than enums, so the compiler accepts any int where one is
 * expected.
 */
using PKit;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELNERIO.Common.MediumGuildDef
{
	//!----操作结果定义
	public class MGOpResult 
	{
		/// <summary>
		/// MGOpResult numbers its codes from 0 to 77 with no gaps, and MAX (78) is one past the
		/// last. A check of 0 &lt;= code &lt; MAX therefore covers every defined result, and adding
		/// a code at 78 means raising MAX to 79.
		/// </summary>
		public const int MGBR_INVALID = 0;//无效的结果
		public const int MGBR_SUCCESS = 1;//操作成功
		public const int MGBR_FAIL_UNKNOWN = 2;//操作失败，未知原因
		public const int MGBR_FAIL_SAME_NAME_CURRENT = 3;//操作失败，已经有同名帮会
		public const int MGBR_FAIL_SAME_NAME_HISTORY = 4;//操作失败，已经有同名更改历史帮会
		public const int MGBR_FAIL_SAME_NAME_BUILDING = 5;//操作失败，已经有同名正在建设的帮会
		public const int MGBR_FAIL_BUILDING_ANOTHER_MG = 6;//操作失败，正在建设其他帮会
		public const int MGBR_FAIL_MG_JOINED = 7;//操作失败，已经加入帮会
		public const int MGBR_FAIL_NO_ENOUGH_FUND = 8;//操作失败，建设资金不足
		public const int MGBR_FAIL_NO_AUTHORITY = 9;//操作失败，没有权限
		public const int MGBR_FAIL_MG_NOT_EXIST = 10;//操作失败，帮会不存在
		public const int MGBR_FAIL_TARGET_INVALID = 11;//操作失败，目标无效 
		public const int MGBR_FAIL_POPULATION_OVER = 12;//操作失败，入会人数已满 
		public const int MGBR_FAIL_TOO_LONG_MG_NAME = 13;//操作失败，中会名太长
		public const int MGBR_FAIL_TOO_LONG_MG_TENET = 14;//操作失败，宗旨太长
		public const int MGBR_FAIL_TOO_LONG_MG_BULLETIN = 15;//操作失败，摘要太长
		public const int MGBR_FAIL_NO_JOIN_APPLICATION = 16;//操作失败，没有帮会交流邀请信息
		public const int MGBR_FAIL_MAX_MG_SCALE = 17;//操作失败，中会已达最大规模
		public const int MGBR_FAIL_IN_LEVEL_UP = 18;//操作失败，正在提升中
		public const int MGBR_FAIL_IN_DONATION = 19;//操作失败，正在捐赠中
        public const int MGBR_FAIL_FORBID_OR_INVALID_CONTENT = 20; // 操作失败，包含敏感词或非法字符
		public const int MGBR_FAIL_NO_ENOUGH_TECH_EXP = 21;//操作失败，剩余可用科技经验不足
		public const int MGBR_FAIL_NO_ENOUGH_MG_FUND = 22;//操作失败，帮会资金不足
		public const int MGBR_FAIL_NO_ENOUGH_MG_WOOD = 23;//操作失败，帮会木材不足
		public const int MGBR_FAIL_NO_ENOUGH_MG_MINE = 24;//操作失败，帮会矿石不足
		public const int MGBR_FAIL_NO_ENOUGH_MG_JADE = 25;//操作失败，帮会翡翠不足
		public const int MGBR_FAIL_NO_ENOUGH_PRE_TECH_LEVEL = 26;//操作失败，前置科技等级不够
		public const int MGBR_FAIL_NO_LT_ROOT_TECH_LEVEL = 27;//操作失败，不能升级比根科提科技低的科技
		public const int MGBR_FAIL_NO_TECH_DATA = 28;//操作失败，没有科技信息
		public const int MGBR_FAIL_ACTION_COUNT_OVER = 29;//操作失败，操作次数已经满
		public const int MGBR_FAIL_SELF_FRIEND_MG_COUNT_MAX = 30;//操作失败，自身盟友达到帮会数量上限
		public const int MGBR_FAIL_TARGET_FRIEND_MG_COUNT_MAX = 31;//操作失败，目标盟友达到帮会数量上限
		public const int MGBR_FAIL_SELF_ENEMY_MG_COUNT_MAX = 32;//操作失败，自身敌对已经达到帮会数量上限
		public const int MGBR_FAIL_TARGET_ENEMY_MG_COUNT_MAX = 33;//操作失败，目标敌对已经达到帮会数量上限
		public const int MGBR_FAIL_SELF_TARGET_FRIEND = 34;//操作失败，自己已经是目标的盟友
		public const int MGBR_FAIL_SELF_TARGET_NOT_FRIEND = 35;//操作失败，自己不是目标的盟友
		public const int MGBR_FAIL_TARGET_SELF_FRIEND = 36;//操作失败，目标已经是自己的盟友
		public const int MGBR_FAIL_SELF_TARGET_ENEMY = 37;//操作失败，目标已经是自己的敌对
		public const int MGBR_FAIL_SELF_TARGET_NOT_ENEMY = 38;//操作失败，目标不是自己的敌对
		public const int MGBR_FAIL_TARGET_SELF_ENEMY = 39;//操作失败，自己已经是目标的敌对
		public const int MGBR_FAIL_SET_FRIEND_COUNT_MAX = 40;//操作失败，您的结盟次数已达上限
		public const int MGBR_FAIL_SET_ENEMY_COUNT_MAX = 41;//操作失败，您的宣战次数已达上限
		public const int MGBR_FAIL_NOT_FOUND_RELATION_APPLICATION = 42;//操作失败，不存在对本帮会的结盟请求
		public const int MGBR_FAIL_HAS_FRIEND_APPLICATION = 43;//操作失败，已对本帮会发出过结盟请求
		public const int MGBR_FAIL_MANOR_EXIST = 44;//操作失败，帮会已经有领地了
		public const int MGBR_FAIL_NO_MANOR = 45;//操作失败，帮会没有领地
		public const int MGBR_FAIL_HAS_BUY_THE_GUARD = 46;//操作失败，已经购买了守卫
		public const int MGBR_FAIL_IN_CD = 47;//操作失败，在cd中
		public const int MGBR_FAIL_INVALID_NPC_TYPE_IN_POS = 48;//操作失败，对应的位置已被其它类型的npc占用，建造前应感销毁
		public const int MGBR_FAIL_ROLE_IN_COMBAT = 49;//操作失败，玩家在战斗中
		/// <summary>
		/// This is a result code with value 50, unrelated to MGStatusType.NAME_REPEAT, which is the
		/// bit flag 0x1.
		/// </summary>
		public const int MGBR_FAIL_NAME_NOT_REPEAT = 50;
		public const int MGBR_FAIL_ACTIVITY_UNACTIVE = 51;//活动失败，中会活动中还没有激活
		public const int MGBR_FAIL_ACTIVITY_IN_PROC = 52;//活动失败，正在进行的中
		public const int MGBR_FAIL_ACTIVITY_START_COUNT_LIMIT = 53;//活动失败，数量受限
		public const int MGBR_FAIL_TIME_LIMIT = 54;//时间还没到
		public const int MGBR_FAIL_TITLE_LEVEL_FULL = 55;//设置的职位级别人数已满
		public const int MGBR_FAIL_FACTION = 56;//操作失败，不能进行该操作
		/// <summary>
		/// From here the names drop the MGBR_ prefix, but the values continue the same sequence
		/// from 57. MGBR_FAIL_DOMAIN_LEVEL_LIMIT returns to the prefix at 77, so look all of them
		/// up in this one class.
		/// </summary>
		public const int FAIL_DECLARE_FIGHT_NOT_ALLOWED = 57;
		public const int FAIL_IN_DECLARE_FIGHT_SELF = 58;
		public const int FAIL_IN_DECLARE_FIGHT_TARGET = 59;
		public const int FAIL_IN_OPEN_FIGHT_SELF = 60;
		public const int FAIL_IN_OPEN_FIGHT_TARGET = 61;
		public const int FAIL_IN_DECLARE_FIGHT_PROTECT_SELF = 62;
		public const int FAIL_IN_DECLARE_FIGHT_PROTECT_TARGET = 63;
		public const int FAIL_NOT_SELF_AND_MATCHED_MG = 64;
		public const int FAIL_ROLE_DEAD = 65;
		public const int FAIL_HAS_TAKEN_DOMAIN_REWARD = 66;
        public const int FAIL_DISMISS_MG_IN_MATCH = 67;
        public const int FAIL_GIVE_UP_DOMAIN_NOT_ALLOWED = 68;
        public const int FAIL_MG_COMBAT_VAL_LIMIT = 69;//快捷占领战力限制
        public const int FAIL_COUNT_LIMIT = 70;//次数限制
		public const int FAIL_IN_WAR_READY = 71;//领地战备阶段无法使用此功能
        public const int FAIL_OVER_MG_DOMAIN_COUNT_MAX = 72;// 操作失败，帮会领地达到上限
        public const int FAIL_OVER_MG_DOMAIN_DECLARE_COUNT_MAX = 73;// 操作失败，帮会争夺领地达到上限
        public const int FAIL_HAS_DOMAIN = 74;// 操作失败，已经拥有该领地
        public const int FAIL_NOT_REAL_OCCUPIED = 75;// 操作失败，不是领地的实际占领者
		public const int FAIL_JOIN_MG_CD = 76;
		public const int MGBR_FAIL_DOMAIN_LEVEL_LIMIT = 77;
		/// <summary>
		/// MAX equals the count of codes above it, 0 through 77.
		/// </summary>
		public const int MAX = 78;
	}
	//!----操作类型定义
	public class MGOpType 
	{
		/// <summary>
		/// MGOpType runs from 0 to 29 without gaps, with MAX (30) one past the last, following the
		/// same pattern as MGOpResult. Because MGOT_INVALID is 0, an int field that was never set
		/// reads as "no operation".
		/// </summary>
		public const int MGOT_INVALID = 0;//无效的操作
		public const int MGOT_BUILD = 1;//组建帮会
		public const int MGOT_JOIN_APPLICATION = 2;//申请加入帮会
		public const int MGOT_ANSWER_JOIN_APPLICATION = 3;//回应申请
		public const int MGOT_KICK = 4;//踢出帮会
		public const int MGOT_APPOINT_LEADER = 5;//任命帮主
		public const int MGOT_MOD_TENET = 6;//修改宗旨
		public const int MGOT_MOD_BULLETIN = 7;//修改摘要
		public const int MGOT_MOD_AUTHORITY = 8;//修改权限
		public const int MGOT_LEVEL_UP_SCALE = 9;//升级帮会规模
		public const int MGOT_FUND_DONATION = 10;//贡献资金
		public const int MGOT_TECH_DONATION = 11;//贡献科技经验
		public const int MGOT_LEVEL_UP_TECH = 12;//升级科技
		public const int MGOT_CHANGE_FACTION_LEVEL = 13; //改变帮会的敌对或友好程度
		public const int MGOT_FRIEND_APPLICATION = 14;//发送结盟请求
		public const int MGOT_SET_ENEMY = 15;//对帮会进行敌对操作
		public const int MGOT_BUY_MANOR = 16;//帮会购买领地
		public const int MGOT_BUY_MANOR_GUARD = 17;//帮会购买领地守卫
		/// <summary>
		/// MGOT_ENTER_MG_MANOR (18), MGOT_ENTER_MG_DOMAIN (19) and MGOT_ENTER_DOMAIN (29) are three
		/// separate codes. Compare against the exact constant, not a range.
		/// </summary>
		public const int MGOT_ENTER_MG_MANOR = 18;//传送至帮会领地
        public const int MGOT_ENTER_MG_DOMAIN = 19;//传送至帮会领地
		public const int MGOT_RENAME = 20;//改名
		public const int MGOT_MANUAL_START_MG_ACTIVITY = 21;//手动开启中会活动
		public const int MGOT_SET_OFFICER = 22;//设置副将
		public const int MGOT_AUTO_PASS_JOIN_APPLICATION = 23;//设置自动批准申请
		public const int MGOT_DECLARE_WAR_MANOR = 24;//宣战领地
		public const int MGOT_DECLARE_WAR_DOMAIN = 25;//对领地宣战
		public const int MGOT_GIVE_UP_DOMAIN = 26;//放弃领地
		public const int MGOT_TAKE_DOMAIN_REWARD = 27;//领取占领奖励
		public const int MGOT_QUIT = 28;//退出帮会
		public const int MGOT_ENTER_DOMAIN = 29;//进入帮会领地
		public const int MAX = 30;
	}
	//!----状态类型定义
	public class MGStatusType 
	{
		/// <summary>
		/// Each value is a single bit (0x1, 0x2, 0x4), so they can be OR-ed into one mask and
		/// tested with &amp;. For example, NAME_REPEAT | COMBAT_VAL_ENOUGH_TIP gives 0x5, and 0x5
		/// &amp; AUTO_PASS_JOIN_APPLICATION gives 0. NONE (0) means no bit is set and cannot be
		/// detected with an &amp; test.
		/// </summary>
		public const int NONE = 0;//无
		public const int NAME_REPEAT = 0x1;
		public const int AUTO_PASS_JOIN_APPLICATION = 0x2;
		public const int COMBAT_VAL_ENOUGH_TIP = 0x4;
	}
	public class MGManorWarStatusType 
	{
		/// <summary>
		/// These are sequential states from 0 to 9 with MAX 10, not bits; DECLARED (3) is
		/// DECLARE_NOT_TIME | DECLARE_PROTECT. A mask test would therefore confuse states, so
		/// compare them with ==.
		/// </summary>
		public const int INVALID = 0;//无效
		public const int DECLARE_NOT_TIME = 1;//时间未到,未出现战斗condition
		public const int DECLARE_PROTECT = 2;//宣战保护期，出现战斗condition：宣战
		public const int DECLARED = 3;//已经宣战，未开战，出现战斗condition：开战
		public const int OPENED = 4;//战斗开始
		public const int FINISHED = 5;//已经结束
		public const int NO_LIMIT = 6;//没有领地限制
		public const int PEACE = 7;//平时阶段，出现战斗condition：宣战
		public const int READY_WAR = 8;//备战，出现战斗condition：领取奖励
		public const int APPLY_UNOCCUPIED = 9;//无人领，出现战斗condition：领取奖励

		public const int MAX = 10;
	}

	//!----权限值定义
	public class MediumGuildAuthorityValue 
	{
		/// <summary>
		/// The first group holds the twelve single bits from 0x1 to 0x800, one per permission, and
		/// MGAV_ALL (0xFFF) is all twelve OR-ed together. A mask grants a permission when mask
		/// &amp; value == value. For example, 0x28 holds MGAV_LEVEL_UP_MEDIUM_GUILD (0x8) and
		/// MGAV_SET_OFFICER (0x20) but not MGAV_KICK_MEMEBER (0x4).
		/// </summary>
		public const int MGAV_NONE = 0;//无权限
		public const int MGAV_INVITATION_AND_APPLICATION_HANDLE = 0x1;//邀请和应答入会
		public const int MGAV_AUTO_PASS_JOIN_APPLICATION = 0x2;//自动批准加入申请
		public const int MGAV_KICK_MEMEBER = 0x4;//踢出帮会成员
		public const int MGAV_LEVEL_UP_MEDIUM_GUILD = 0x8;//提升帮会规模
		public const int MGAV_PUBLISH_BULLETIN_AND_TENET = 0x10;//发布摘要和宗旨
		public const int MGAV_SET_OFFICER = 0x20;//设置副将
		public const int MGAV_LEVEL_UP_TECH = 0x40;//升级科技
		public const int MGAV_BUY_MANOR_GUARD = 0x80;//购买领地守卫
		public const int MGAV_MANUAL_START_ACTIVITY = 0x100;//手动开启活动
		public const int MGAV_DECLARE_MANOR_WAR = 0x200;//宣战领地
		public const int MGAV_DECLARE_DOMAIN_WAR = 0x400;//宣战城市
		public const int MGAV_GIVE_UP_DOMAIN = 0x800;//放弃城市
		public const int MGAV_ALL = 0xFFF;//全部权限

		/// <summary>
		/// This second group reuses bits from the first. MGAV_ALLOC_AUTHORITY equals
		/// MGAV_INVITATION_AND_APPLICATION_HANDLE (0x1), MGAV_USE_REPOSITORY equals
		/// MGAV_LEVEL_UP_MEDIUM_GUILD (0x8), MGAV_SET_MEDIUM_GUILD_RELATION equals
		/// MGAV_LEVEL_UP_TECH (0x40), and MGAV_CHANGE_FACTION_LEVEL equals
		/// MGAV_MANUAL_START_ACTIVITY (0x100). A mask cannot tell the members of each pair apart,
		/// and a switch listing both members of a pair as case labels will not compile.
		/// </summary>
		public const int MGAV_ALLOC_AUTHORITY = 0x1;//分配权限
		public const int MGAV_USE_REPOSITORY = 0x8;//使用仓库
		public const int MGAV_SET_MEDIUM_GUILD_RELATION = 0x40;//设置敌对
		public const int MGAV_CHANGE_FACTION_LEVEL = 0x100;//修改敌对状态
		/// <summary>
		/// MAX is 0x101, the OR of 0x100 and 0x1. It is not a single bit, and it is smaller than
		/// MGAV_ALL; 0x200 alone already exceeds it.
		/// </summary>
		public const int MAX = 0x101;//无效值
	}
	//!----敌友类型定义
	public class MGRelationType 
	{
		/// <summary>
		/// The relation codes run from 0 to 7 with no MAX entry, so BE_END_ENEMY (7) is the highest
		/// defined value.
		/// </summary>
		public const int INVALID = 0;//无效的敌友关系
		public const int DISAGREE_FRIEND_APPLICATION = 1;//不同意结盟请求
		public const int BEGIN_FRIEND = 2;//结成盟友
		public const int END_FRIEND = 3;//解除盟友
		public const int BEGIN_ENEMY = 4;//宣战
		public const int END_ENEMY = 5;//解除宣战
		public const int BE_BEGIN_ENEMY = 6;
		public const int BE_END_ENEMY = 7;
	}
	public class ManorNpcEventType
	{
		/// <summary>
		/// Manor NPC event codes run from 0 to 8 in sequence. They are not bits and cannot be
		/// combined.
		/// </summary>
		public const int  INVALID = 0;
		public const int  NPC_INIT = 1;
		public const int  BEAST_IN = 2;
		public const int  BEAST_OUT = 3;
		public const int  BEAST_ATTACKED = 4;
		public const int  BEAST_DEAD = 5;
		public const int  GUARD_IN = 6;
		public const int  GUARD_ATTACKED = 7;
		public const int  GUARD_DEAD = 8;
	}

	public class ManorNpcStatus
	{
		/// <summary>
		/// NPC status codes run from 0 to 3 in sequence, with INVALID as 0.
		/// </summary>
		public const int  INVALID = 0;
		public const int  READY = 1;
		public const int  CD = 2;
		public const int  ACTIVE = 3;
	}
	//!----帮会捐赠类型
	public class MediumGuildDonationType
	{
		/// <summary>
		/// Donation kinds run from 0 to 4. As in every table in this file, 0 is the invalid entry,
		/// so a zeroed field never matches a real kind.
		/// </summary>
		public const int MGDT_INVALID = 0;//无效的捐赠类型
		public const int MGDT_FOR_FUND = 1;//贡献资金
		public const int MGDT_FOR_TECH = 2;//贡献科技经验
		public const int MGDT_FOR_CITY_INVEST = 3;//贡献提升领地的经验值
		public const int MGDT_FOR_WTECH = 4;//贡献随机科技经验
	}
	
	//!----帮会捐赠资金类型
	public class MediumGuildDonationMoneyType 
	{
		/// <summary>
		/// There are only two valid money kinds, 1 and 2; any other value, including 0, is not a
		/// defined kind.
		/// </summary>
		public const int MGDMT_INVALID = 0;//无效的捐赠类型
		public const int MGDMT_SMONEY = 1;//捐赠绑金
		public const int MGDMT_MONEY = 2;//捐赠元宝
	}
	//!----帮会职位类型
	public class MediumGuildTitleType 
	{
		/// <summary>
		/// Title kinds have just three values, 0 to 2.
		/// </summary>
		public const int MGTT_INVALID = 0;//无效的职位类型 
		public const int MGTT_LOW = 1;//低级职位
		public const int MGTT_HIGH = 2;//高级职位（包括最高级的帮主，只能有一个)
	}
	//!----帮会初始化类型
	public class MediumGuildInitType 
	{
		/// <summary>
		/// Initial-value kinds run from 0 to 7 in sequence.
		/// </summary>
		public const int MGIT_INVALID = 0;//无效的帮会初始化类型
		public const int MGIT_FUND = 1;//建设资金
		public const int MGIT_TECH_EXP = 2;//科技经验
		public const int MGIT_TECH = 3;//科技
		public const int MGIT_SCALE_LEVEL = 4;//规模等级
	    public const int MGIT_WOOD = 5;//木材
	    public const int MGIT_MINE = 6;//矿石
	    public const int MGIT_JADE = 7;//翡翠
	}
	//!----中会活动状态类型
	public class MediumGuildActivityStateType
	{
		/// <summary>
		/// Activity states run from 0 to 5 as exclusive values; compare them with ==, not with
		/// masks.
		/// </summary>
		public const int INVALID = 0;//无效的
		public const int UNACTIVE = 1;//未激活
		public const int UNSTARTED = 2;//未开始
		public const int CAN_START = 3;//可以开始
		public const int IN_PROC = 4;//进行中
		public const int CLOSE = 5;//关闭了
	}
	//!----中会活动开启方式
	public class MediumGuildActivityOpenWay
	{
		/// <summary>
		/// The opening modes are 1 and 2, with 0 as invalid.
		/// </summary>
		public const int INVALID = 0;
		public const int AUTO = 1;//自动开启
		public const int MANUAL = 2;//手动开启
	}
	public class MGWarType
	{
		/// <summary>
		/// The war kinds are 1 and 2, with 0 as invalid.
		/// </summary>
		public const int INVALID = 0;//无效的战斗类型
		public const int MANOR_WAR = 1;//领地战
		public const int DOMAIN_WAR = 2;//城市战
	}
	//!----------------------------------------------------------------------------------------
	//!-----------------------帮会相关--------------------------------------------------------
	//!----------------------------------------------------------------------------------------

	//! 帮会科技数据
	public class MGTechEffectData : Struct
	{
		/// <summary>
		/// The constructor does nothing, so fields keep their C# defaults: numbers are 0 and bool
		/// is false. In the other record classes, string and List fields stay null until assigned.
		/// </summary>
		public MGTechEffectData ()
		{
		}
		public ushort TechnologyEffectType;
		public uint TechnologyEffectValue;

		/// <summary>
		/// __META__ is a flat array read as pairs of a Struct type tag and the field name string.
		/// The tag follows the C# field type (ushort to UINT16, uint to UINT32), and the pairs
		/// follow declaration order. Being static readonly, one array is shared by all instances.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "TechnologyEffectType", 
			Struct.UINT32, "TechnologyEffectValue"
		};
		/// <summary>
		/// __VHASH__ is a literal. Nothing here derives it from __META__, so changing fields or the
		/// array leaves it unchanged unless it is edited by hand.
		/// </summary>
		public const UInt32 __VHASH__ = 2262885802u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		/// <summary>
		/// Returns the shared static array itself, not a copy, so a caller writing into it changes
		/// it for every instance.
		/// </summary>
		public override object[] metaData ()
		{
			return __META__;
		}
	}
	//!帮会科技信息
	public class MGTechInfo : Struct
	{
		public MGTechInfo ()
		{
		}
		public ushort tech_id;
		public ushort tech_level;
		/// <summary>
		/// tech_exp is signed Int32 (INT32), while tech_id and tech_level are unsigned 16-bit
		/// values with a maximum of 65535.
		/// </summary>
		public Int32 tech_exp;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "tech_id", 
			Struct.UINT16, "tech_level", 
			Struct.INT32, "tech_exp"
		};
		public const UInt32 __VHASH__ = 1073051696u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	//!帮会友好敌对中会数据
	public class MGRelationData : Struct
	{
		public MGRelationData ()
		{
		}
		public UInt64 mg_id;
		public string mg_name;
		public ushort mg_level;
		/// <summary>
		/// mg_faction_level is an unsigned ushort here, while faction_level in MGInfo and
		/// OtherMGInfo is a signed Int16. Copying between them needs a cast, and under an unchecked
		/// cast a negative value wraps, so -1 becomes 65535.
		/// </summary>
		public ushort mg_faction_level;
		public ushort mg_member_count;
		public ushort mg_member_max;
		public string mg_leader_name;
		public bool has_manor;

		/// <summary>
		/// Eight fields give eight tag/name pairs, in the same order as the declarations above.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			Struct.UINT64, "mg_id", 
			Struct.STR, "mg_name", 
			Struct.UINT16, "mg_level", 
			Struct.UINT16, "mg_faction_level", 
			Struct.UINT16, "mg_member_count", 
			Struct.UINT16, "mg_member_max", 
			Struct.STR, "mg_leader_name", 
			Struct.BOOL, "has_manor"
		};
		public const UInt32 __VHASH__ = 1936230048u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	//!帮会信息
	public class MGInfo : Struct
	{
		public MGInfo ()
		{
		}
		/// <summary>
		/// MGInfo declares 17 fields, and its __META__ lists 17 pairs in the same order. A new
		/// field needs its own pair added in the matching place.
		/// </summary>
		public UInt64 mg_id;
		public string mg_name;
		public UInt64 leader_id;
		public string leader_name;
		public string bulletin;
		public string tenet;
		public ushort scale_level;
		/// <summary>
		/// fund, tech_exp, wood, mine and jade are signed Int32 values, so they can go negative,
		/// and they top out at 2,147,483,647.
		/// </summary>
		public Int32 fund;
		public Int32 tech_exp;
		public Int16 faction_level;
		public ushort mg_status;
		public Int32 wood;
		public Int32 mine;
		public Int32 jade;
		public ushort mg_manor_war_status;
		public UInt32 declare_protect_expire_time;
		public Int32 combat_value;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT64, "mg_id", 
			Struct.STR, "mg_name", 
			Struct.UINT64, "leader_id", 
			Struct.STR, "leader_name", 
			Struct.STR, "bulletin", 
			Struct.STR, "tenet", 
			Struct.UINT16, "scale_level", 
			Struct.INT32, "fund", 
			Struct.INT32, "tech_exp", 
			Struct.INT16, "faction_level", 
			Struct.UINT16, "mg_status", 
			Struct.INT32, "wood", 
			Struct.INT32, "mine", 
			Struct.INT32, "jade", 
			Struct.UINT16, "mg_manor_war_status", 
			Struct.UINT32, "declare_protect_expire_time", 
			Struct.INT32, "combat_value"
		};
		public const UInt32 __VHASH__ = 1579844444u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	//!帮会成员基础信息
	public class MGMemberInfoBase : Struct
	{
		public MGMemberInfoBase ()
		{
		}
		/// <summary>
		/// Both this class and MGMemberInfoDetail carry role_id. Together they hold every
		/// MGMemberInfo field plus role_combat_value, which MGMemberInfo does not have.
		/// </summary>
		public UInt64 role_id;
		public string name;
		public ushort sex;
		public ushort job;
		public ushort level;
		/// <summary>
		/// title_level comes before authority here, while MGMemberInfo declares authority first and
		/// title_level later. Each class's __META__ follows its own order.
		/// </summary>
		public ushort title_level;
		public UInt32 authority;
		public UInt32 role_logout_time;


		/// <summary>
		/// Eight fields give eight pairs; role_logout_time is tagged UINT32 to match its UInt32
		/// type.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			Struct.UINT64, "role_id", 
			Struct.STR, "name", 
			Struct.UINT16, "sex", 
			Struct.UINT16, "job", 
			Struct.UINT16, "level", 
			Struct.UINT16, "title_level",
			Struct.UINT32, "authority", 
			Struct.UINT32, "role_logout_time"
		};
		public const UInt32 __VHASH__ = 4171188349u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	
	public class MGMemberInfoDetail : Struct
	{
		public MGMemberInfoDetail ()
		{
		}
		public UInt64 role_id;
		public Int32 contribution;
		public Int32 credit_value;
		public ushort map_id;
		/// <summary>
		/// role_combat_value is signed Int32 and is the last pair in this class's __META__.
		/// </summary>
		public Int32 role_combat_value;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT64, "role_id", 
			Struct.INT32, "contribution", 
			Struct.INT32, "credit_value", 
			Struct.UINT16, "map_id",
			Struct.INT32, "role_combat_value" 
		};
		public const UInt32 __VHASH__ = 2136754053u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}

	//!其他帮会信息
	public class OtherMGInfo : Struct
	{
		public OtherMGInfo ()
		{
		}
		/// <summary>
		/// Eleven fields match eleven pairs in __META__. population and population_max are ushort,
		/// so both are capped at 65535.
		/// </summary>
		public UInt64 mg_id;
		public string mg_name;
		public string leader_name;
		public ushort scale_level;
		public ushort population;
		public ushort population_max;
		public string tenet;
		public Int16 faction_level;
		public bool has_manor;
		/// <summary>
		/// weight_value is the only UInt32 in this class and is tagged UINT32.
		/// </summary>
		public UInt32 weight_value;
		public ushort mg_manor_war_status;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT64, "mg_id", 
			Struct.STR, "mg_name", 
			Struct.STR, "leader_name", 
			Struct.UINT16, "scale_level",
			Struct.UINT16, "population", 
			Struct.UINT16, "population_max", 
			Struct.STR, "tenet",
			Struct.INT16, "faction_level",
			Struct.BOOL, "has_manor",
			Struct.UINT32, "weight_value",
			Struct.UINT16, "mg_manor_war_status"
		};
		public const UInt32 __VHASH__ = 3425773621u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	//! 帮会成员信息
	public class MGMemberInfo : Struct
	{
		public MGMemberInfo ()
		{
		}
		/// <summary>
		/// This class repeats most member fields from MGMemberInfoBase and MGMemberInfoDetail in a
		/// single record of eleven fields, but in a different order.
		/// </summary>
		public UInt64 role_id;
		public string name;
		public ushort sex;
		public ushort job;
		public ushort level;
		public UInt32 authority;
		public Int32 contribution;
		public Int32 credit_value;
		public ushort title_level;
		public ushort map_id;
		public UInt32 role_logout_time;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT64, "role_id", 
			Struct.STR, "name", 
			Struct.UINT16, "sex", 
			Struct.UINT16, "job", 
			Struct.UINT16, "level", 
			Struct.UINT32, "authority", 
			Struct.INT32, "contribution", 
			Struct.INT32, "credit_value", 
			Struct.UINT16, "title_level", 
			Struct.UINT16, "map_id", 
			Struct.UINT32, "role_logout_time"
		};
		public const UInt32 __VHASH__ = 420105945u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	//!帮会加入申请应答数据
	public class MGJoinApplicationForAnswer : Struct
	{
		public MGJoinApplicationForAnswer ()
		{
		}
		public UInt64 role_id;
		public string name;
		public ushort job;
		public ushort level;
		/// <summary>
		/// justice_value and combat_value are signed Int32, unlike the unsigned job and level
		/// fields.
		/// </summary>
		public Int32 justice_value;
		public Int32 combat_value;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT64, "role_id", 
			Struct.STR, "name", 
			Struct.UINT16, "job", 
			Struct.UINT16, "level", 
			Struct.INT32, "justice_value",
			Struct.INT32, "combat_value" 
		};
		public const UInt32 __VHASH__ = 3479203725u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	//! 帮会成员权限修改
	public class MGMemberChangeAuthorityData : Struct
	{
		public MGMemberChangeAuthorityData ()
		{
		}
		public UInt64 member_id;
		public string name;
		/// <summary>
		/// The field and its __META__ entry share the spelling authoritiy_value; a rename has to
		/// change both strings the same way.
		/// </summary>
		public UInt32 authoritiy_value;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT64, "member_id", 
			Struct.STR, "name", 
			Struct.UINT32, "authoritiy_value"
		};
		public const UInt32 __VHASH__ = 26614576u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	public class MGManorNpcData : Struct
	{
		public MGManorNpcData ()
		{
		}
		public ushort pos_id;
		public ushort npc_type;
		public ushort npc_status;
		public ushort npc_template;
		/// <summary>
		/// cd_expire_time is a UInt32, the only 32-bit field here; the other four are ushort.
		/// </summary>
		public UInt32 cd_expire_time;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "pos_id", 
			Struct.UINT16, "npc_type", 
			Struct.UINT16, "npc_status", 
			Struct.UINT16, "npc_template", 
			Struct.UINT32, "cd_expire_time"
		};
		public const UInt32 __VHASH__ = 333611925u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	public class MGManorData : Struct
	{
		public MGManorData ()
		{
		}
		public ushort map_id;
		public UInt64 mg_id;
		/// <summary>
		/// The constructor does not create npc_list, so it is null until assigned, and code that
		/// adds entries must first set it to a new list.
		/// </summary>
		public List<MGManorNpcData> npc_list;

		/// <summary>
		/// The npc_list entry differs from the other entries in shape. It has four elements (two
		/// byte tags, the name, then the element type MGManorNpcData) instead of a tag and a name,
		/// so code walking __META__ cannot assume a fixed step of two.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "map_id", 
			Struct.UINT64, "mg_id", 
			(byte)111, (byte)102, "npc_list", typeof(MGManorNpcData)
		};
		public const UInt32 __VHASH__ = 3831289891u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}

	//!----------------------------------------------------------------------------------------
	//!-----------------------帮会相关--------------------------------------------------------
	//!----------------------------------------------------------------------------------------
	//!---帮会规模数据定义
	public class MediumGuildScaleTemplate : Struct
	{
		public MediumGuildScaleTemplate ()
		{
		}
		/// <summary>
		/// ScaleLevel and MemberCountLimit are ushort; the cost and gain amounts are signed Int32.
		/// </summary>
		public ushort ScaleLevel;
		public string ScaleName;
		public ushort MemberCountLimit;
		public Int32 ConsumeSmoney;
		public Int32 ConsumeFund;
		public Int32 GainCredit;
		public Int32 GainContribution;
		public string ScalePicture;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "ScaleLevel", 
			Struct.STR, "ScaleName", 
			Struct.UINT16, "MemberCountLimit", 
			Struct.INT32, "ConsumeSmoney", 
			Struct.INT32, "ConsumeFund", 
			Struct.INT32, "GainCredit", 
			Struct.INT32, "GainContribution", 
			Struct.STR, "ScalePicture"
		};
		public const UInt32 __VHASH__ = 3757753781u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	//!-------科技数据定义
	public class MediumGuildTechTemplate : Struct
	{
		public MediumGuildTechTemplate ()
		{
		}
		/// <summary>
		/// Fifteen fields match fifteen pairs. PreTechnologyID and PreTechnologyLevel point at
		/// another entry of the same class by id and level.
		/// </summary>
		public ushort TechnologyID;
		public string Name;
		public ushort TechnologyLevel;
		public ushort PreTechnologyID;
		public ushort PreTechnologyLevel;
		public ushort ReqScaleLevel;
		/// <summary>
		/// TechnologyEffectType (ushort) and TechnologyEffectValue (uint) have the same widths as
		/// in MGTechEffectData, so values copy between the two without casts.
		/// </summary>
		public ushort TechnologyEffectType;
		public uint TechnologyEffectValue;
		public Int32 LevelUpExp;
		public Int32 LevelUpMoney;
		public Int32 LevelUpResource1;
		public Int32 LevelUpResource2;
		public Int32 LevelUpResource3;
		public string Disc;
		public string Icon;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "TechnologyID", 
			Struct.STR, "Name", 
			Struct.UINT16, "TechnologyLevel", 
			Struct.UINT16, "PreTechnologyID", 
			Struct.UINT16, "PreTechnologyLevel", 
			Struct.UINT16, "ReqScaleLevel", 
			Struct.UINT16, "TechnologyEffectType", 
			Struct.UINT32, "TechnologyEffectValue", 
			Struct.INT32, "LevelUpExp", 
			Struct.INT32, "LevelUpMoney", 
			Struct.INT32, "LevelUpResource1", 
			Struct.INT32, "LevelUpResource2", 
			Struct.INT32, "LevelUpResource3", 
			Struct.STR, "Disc", 
			Struct.STR, "Icon"
		};
		public const UInt32 __VHASH__ = 1614002493u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	//!职位信息
	public class MediumGuildTitleTemplate : Struct
	{
		public MediumGuildTitleTemplate ()
		{
		}
		public ushort TitleLevel;
		public string TitleName;
		public ushort TitleType;
		/// <summary>
		/// ReqCredit is declared as int, which is the same type as Int32, and is tagged INT32.
		/// </summary>
		public int ReqCredit;
		public ushort MemberCountLimit;
		/// <summary>
		/// TitleAuthority is 16-bit, while the authority fields of the member records are UInt32.
		/// Copying one of those into it needs an explicit cast, which drops any bits above 0xFFFF.
		/// </summary>
		public ushort TitleAuthority;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "TitleLevel", 
			Struct.STR, "TitleName", 
			Struct.UINT16, "TitleType", 
			Struct.INT32, "ReqCredit", 
			Struct.UINT16, "MemberCountLimit", 
			Struct.UINT16, "TitleAuthority"
		};
		public const UInt32 __VHASH__ = 2963645230u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}

	public class MediumGuildTechEffectInitTemplate : Struct
	{
		public MediumGuildTechEffectInitTemplate ()
		{
		}
		public ushort TechnologyEffectType;
		/// <summary>
		/// Unlike MGTechEffectData and MediumGuildTechTemplate, TechnologyEffectValue is ushort
		/// (UINT16) here. Widening to uint is implicit, but narrowing back needs a cast, and a
		/// value such as 70000 does not fit in 65535.
		/// </summary>
		public ushort TechnologyEffectValue;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "TechnologyEffectType", 
			Struct.UINT16, "TechnologyEffectValue"
		};
		public const UInt32 __VHASH__ = 1301803809u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	public class MediumGuildInitTemplate : Struct
	{
		public MediumGuildInitTemplate ()
		{
		}
		/// <summary>
		/// InitType and InitID are ushort; InitValue is a signed Int32, so it can be negative.
		/// </summary>
		public ushort InitType;
		public ushort InitID;
		public Int32 InitValue;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "InitType", 
			Struct.UINT16, "InitID", 
			Struct.INT32, "InitValue"
		};
		public const UInt32 __VHASH__ = 669382508u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	public class MediumGuildNpcTemplate : Struct
	{
		public MediumGuildNpcTemplate ()
		{
		}
		/// <summary>
		/// NpcType is UInt32 here, while npc_type in MGManorNpcData is ushort; assigning this value
		/// to that field needs an explicit cast.
		/// </summary>
		public UInt32 NpcType;
		public ushort TechLevel;
		public ushort NpcTemplate;
		public ushort ReqTechID;
		public ushort ReqTechLevel;
		public Int32 ConsumeTechValue;
		public Int32 ConsumeMoney;
		/// <summary>
		/// NpcCD is signed Int32, while cd_expire_time in MGManorNpcData is UInt32.
		/// </summary>
		public Int32 NpcCD;
		public string NpcName;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT32, "NpcType", 
			Struct.UINT16, "TechLevel", 
			Struct.UINT16, "NpcTemplate", 
			Struct.UINT16, "ReqTechID", 
			Struct.UINT16, "ReqTechLevel", 
			Struct.INT32, "ConsumeTechValue", 
			Struct.INT32, "ConsumeMoney", 
			Struct.INT32, "NpcCD", 
			Struct.STR, "NpcName"
		};
		public const UInt32 __VHASH__ = 1194809698u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	public class MediumGuildNpcPosTemplate : Struct
	{
		public MediumGuildNpcPosTemplate ()
		{
		}
		public ushort PositionID;
		public string PositionName;
		public UInt32 EmployValue;
		/// <summary>
		/// PosX, PosY and PosZ are single-precision floats tagged FLOAT; no other record in this
		/// file uses that tag.
		/// </summary>
		public float PosX;
		public float PosY;
		public float PosZ;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "PositionID", 
			Struct.STR, "PositionName", 
			Struct.UINT32, "EmployValue", 
			Struct.FLOAT, "PosX", 
			Struct.FLOAT, "PosY", 
			Struct.FLOAT, "PosZ"
		};
		public const UInt32 __VHASH__ = 723393574u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	
	//!帮会id及名字
	public class MGIDAndName : Struct
	{
		public MGIDAndName ()
		{
		}
		public UInt64 mg_id;
		public string mg_name;
		/// <summary>
		/// platform_flag and portal_flag are strings and stay null until assigned.
		/// </summary>
		public string platform_flag;
		public string portal_flag;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT64, "mg_id", 
			Struct.STR, "mg_name",
			Struct.STR, "platform_flag", 
			Struct.STR, "portal_flag"
		};
		public const UInt32 __VHASH__ = 3656760969u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	
	//!中会活动
	public class MediumGuildActivityTemplate : Struct
	{
		public MediumGuildActivityTemplate ()
		{
		}
		public ushort ActivityID;
		public string Name;
		public ushort TypeID;
		public ushort PreTechnologyID1;
		public ushort PreTechnologyLevel1;
		public ushort PreTechnologyID2;
		public ushort PreTechnologyLevel2;
		public ushort PreScaleLevel;
		public ushort MaxCount;
		public Int32 ConsumeMoney;
		public Int32 ConsumeTechnologyValue;
		public ushort OpenWay;
		public string Desc;
		public ushort MapID;
		public ushort InstID;
		public string Icon;
		public string RewardItemID;

		/// <summary>
		/// The comma after the last pair adds no element, so the array still holds 34 items: 17
		/// pairs for the 17 fields.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "ActivityID", 
			Struct.STR, "Name", 
			Struct.UINT16, "TypeID", 
			Struct.UINT16, "PreTechnologyID1", 
			Struct.UINT16, "PreTechnologyLevel1", 
			Struct.UINT16, "PreTechnologyID2", 
			Struct.UINT16, "PreTechnologyLevel2", 
			Struct.UINT16, "PreScaleLevel", 
			Struct.UINT16, "MaxCount", 
			Struct.INT32, "ConsumeMoney", 
			Struct.INT32, "ConsumeTechnologyValue", 
			Struct.UINT16, "OpenWay", 
			Struct.STR, "Desc", 
			Struct.UINT16, "MapID", 
			Struct.UINT16, "InstID", 
			Struct.STR, "Icon",
			Struct.STR, "RewardItemID",
		};
		public const UInt32 __VHASH__ = 531677528u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	public class MediumGuildActivityData : Struct
	{
		public MediumGuildActivityData ()
		{
		}
		public ushort ActivityID;
		/// <summary>
		/// started_count is ushort and is paired with the is_started bool; the two are declared and
		/// listed separately.
		/// </summary>
		public ushort started_count;
		public bool is_started;
		public ushort layout_inst_id;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "ActivityID", 
			Struct.UINT16, "started_count", 
			Struct.BOOL, "is_started",
			Struct.UINT16, "layout_inst_id" 
		};
		public const UInt32 __VHASH__ = 3994472918u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
	public class MGWarMatchData : Struct
	{
		public MGWarMatchData ()
		{
		}
		/// <summary>
		/// domain_id is ushort, and mg_id_1 and mg_id_2 are UInt64, the same width as mg_id in the
		/// other records.
		/// </summary>
		public ushort domain_id;
		public UInt64 mg_id_1;
		public UInt64 mg_id_2;

		public static readonly object[] __META__ = new object[] {
			Struct.UINT16, "domain_id", 
			Struct.UINT64, "mg_id_1", 
			Struct.UINT64, "mg_id_2"
		};
		public const UInt32 __VHASH__ = 4130305239u;

		public override UInt32 versionHash ()
		{
			return __VHASH__;
		}

		public override object[] metaData ()
		{
			return __META__;
		}
	}
}
