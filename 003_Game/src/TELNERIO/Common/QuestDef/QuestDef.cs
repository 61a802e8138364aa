/*
 * Collects the quest rule codes: status, logic and display kinds, finish condition kinds and
 * kill-player subtypes, reset kinds, prize kinds, submit flags, global reward kinds, result codes
 * and transfer targets. It also defines two small rows, QuestPrize and QuestFC, that store a type
 * code next to a value or ID. Most sets are plain sequences starting at 0 or 1, while
 * QuestSubmitFlag holds single-bit values that can be ORed together. The codes are int constants,
 * so storing one in a ushort field converts implicitly for the constant itself but needs a cast
 * from an int variable.
 */
using System;
using PKit;
using Ark4;

namespace TELNERIO.Common.QuestDef
{
/// <summary>
/// These are uint, so comparing one with a signed int count converts both sides to long.
/// </summary>
public class _
{
	public const uint FC_GROUP_COUNT					= 5;	// 完成条件 group 数量
	public const uint QUEST_LIMIT_COUNT_OFFSET			= 30;	// 限制次数个数
	public const uint QUEST_MULTI_PRIZE_OFFSET			= 50;	// 奖励合并器任务数
}

// 任务状态
public class QuestStatus
{
	/// <summary>
	/// Values run from 0 to 6. They differ from QuestDataDef.QuestDataStatus, where CAN_SUBMIT is 2
	/// and FAILED is 3, so a stored QuestData.status value cannot be compared to these directly.
	/// </summary>
	public const int NONE								= 0;	// 未知
	public const int NOT_ACCEPT							= 1;	// 未接任务
	public const int CAN_ACCEPT							= 2;	// 可接任务
	public const int ACCEPTED							= 3;
	public const int CAN_SUBMIT							= 4;	// 可提交
	public const int FINISHED							= 5;	// 已完成
	public const int FAILED								= 6;	// 失败
}

/// <summary>
/// Codes 1 to 5 name logic kinds, 0 marks no valid kind, and there is no MAX entry.
/// </summary>
public class QuestLogicType
{
	public const int INVALID				= 0;
	public const int NORMAL					= 1;
	public const int REPEAT					= 2;
	public const int PERIOD					= 3;
	public const int LOOP					= 4;
	public const int DEFAULT				= 5;
}

/// <summary>
/// Codes run from 1 to 20 with MAX at 21, one past the last, so an array indexed by display type
/// needs 21 slots, with slot 0 going to INVALID.
/// </summary>
public class QuestDisplayType
{
	public const int INVALID			= 0;
	public const int COMMON			= 1;	/* 一般任务 */
	public const int STORY			= 2;
	public const int DAILY				= 3;
	public const int JOB				= 4;
	public const int MEDIUM_GUILD		= 5;
	public const int OFFICIAL			= 6;
	public const int AGENCY			= 7;
	public const int REPEAT			= 8;	/* 有次数限制的任务 */
	public const int ACTIVITY			= 9;
	public const int HOLIDAY			= 10;
	public const int JUSTICE				= 11;
	public const int EVIL				= 12;
	public const int CHALLENGE			= 13;
	public const int GUIDE				= 14;	/* 引导任务 不占用任务列表 */
	public const int BRANCH			= 15;
	public const int JUSTICE_COMMON	= 16;
	public const int EVIL_COMMON		= 17;
	public const int BROTHER			= 18;
	public const int WEAK_FACTION_JUSTICE = 19;		// 势弱方正派陪同
	public const int WEAK_FACTION_EVIL	= 20;		// 势弱方邪派陪同
	
	public const int MAX				= 21;
}

/// <summary>
/// Codes run from 1 to 50 with no MAX entry, so a new condition kind would take 51 and no constant
/// here bounds a range check.
/// </summary>
public class FinishConditionType
{
	public const int INVALID						= 0;
	public const int KILL_NORMAL_NPC				= 1;
	public const int KILL_SPECIAL_NPC				= 2;
	public const int OBAINT_ITEM					= 3;
	public const int DIALOG_NPC						= 4;
	public const int USE_ITEM						= 5;
	public const int REACH_LEVEL					= 6;
	public const int KILL_PLAYER					= 7;
	public const int LEARN_SKILL					= 8;
	public const int LEARN_SPELL					= 9;
	public const int LEARN_SKILL_TYPE				= 10;
	public const int ADD_FRIEND						= 11;
	public const int CURRENCY_EXCHANGE				= 12;
	public const int JOIN_TEAM						= 13;
	public const int ROB							= 14;
	public const int JOIN_GUILD						= 15;
	public const int TRAIN_PET						= 16;
	public const int REINCARNATE_PET				= 17;
	public const int MG_FUND_DONATION				= 18;
	public const int MG_TECH_DONATION				= 19;
	public const int WTECH_DONATION					= 20;
	public const int CITY_INVEST					= 21;
	public const int EXCHANGE						= 22;
	public const int USE_REPOSITORY					= 23;
	public const int LOGIN_BY_MINI_CLIENT			= 24;
	public const int LOGIN_BY_CLIENT				= 25;
	public const int LEARN_SPELL_TYPE				= 26;
	public const int PLAYER_EXCRCISE				= 27;
	public const int LEARN_CRAFT_SPELL				= 28;
	public const int LEVELUP_SPELL					= 29;
	public const int NOT_CRAFT_SPELL_TO_LEVEL		= 30;
	public const int CRAFT_SPELL_TO_LEVEL			= 31;
	public const int FINISH_SECURICAR				= 32;
	public const int ADD_COMBAT_PET					= 33;
	public const int ADD_RIDE_PET					= 34;
	public const int JOIN_FACTION					= 35;
	public const int EQUIP_VALUE					= 36;
	public const int EF_MAX_VAULE					= 37;
	public const int STATION_TRAVEL					= 38;	// 驿站传送
	public const int REGISTER_BATTLE_FILED_ARENA	= 39;	// 报名战场or竞技场
	public const int ITEM_STRENGTHEN				= 40;	//强化装备
	public const int ITEM_IDENTIFY					= 41;	//装备鉴定
	public const int MOUNT							= 42;	//骑乘（需要有定身效果）
	public const int GEM_COMPOSE					= 43;	//宝石合成（消耗晶灵合成）
	public const int ATTACH_STAR					= 44;	//星魄添加条件
	public const int SKILL_UNDERSTAND				= 45;	// 技能领悟

	public const int LADDER							= 46;	// 天梯

	public const int JOIN_ACTIVITY					= 47;	// 参加活动
	public const int PASS_PULSE						= 48;	// 任督通过
	public const int FINISH_SPECIFIC_QUEST			= 49;	//完成指定任务
	public const int FINISH_FACTION_QUEST			= 50;	// 完成阵营任务型条件（如：诵经触发）

	// 击杀玩家细分type
}
/// <summary>
/// Starts at 1 with no zero member, so a zero subtype matches none of these.
/// </summary>
public class FC_KillPlayerType
{
	public const int NORMAL				= 1;	// 杀死普通玩家
	public const int EVIL					= 2;	// 杀死欺师灭祖玩家
	public const int JUSTICE				= 3;	// 杀死武林正派玩家
}

public class QuestResetType
{
	public const int NONE				= 0;	// 不重置
	public const int DAILY				= 1;	// 每日重置
	public const int WEEKLY				= 2;	// 每周重置
}

	/// <summary>
	/// COUNT (25) is the number of entries including INVALID at 0, so a table indexed by prize
	/// types 0 to 24 needs exactly COUNT slots.
	/// </summary>
	public	class QuestPrizeType
{
	public const int INVALID			= 0;
	public const int SPELL_EXP			= 1;	// 获得故事技能
	public const int PUBLIC_SPELL_EXP	= 2;	// 获得公共技能
	public const int SMONEY				= 3;	// 获得百金
	public const int FAME				= 4;	// 江湖热度奖励
	public const int VIM				= 5;	// 体力奖励
	public const int VIGOR				= 6;	// 精神奖励
	public const int EXP				= 7;	// 经验奖励
	public const int MONEY				= 8;	// 金钱奖励
	public const int JUSTICE			= 9;	// 正义值
	public const int CONTRIBUTION		= 10;	// 帮派贡献
	public const int CREDIT				= 11;	// 帮派威望
	public const int GUILD_FUND			= 12;	// 帮派资金
	public const int GUILD_TECH_EXP		= 13;	// 帮派科技
	public const int GIFT				= 14;	// 礼包
	public const int FACTION_CREDIT		= 15;	// 阵营威望度
	public const int JOB_CREDIT			= 16;	// 职务威望度
	public const int JOB_CONTRIBUTION	= 17;	// 职务贡献度
	public const int GUILD_WOOD			= 18;	// 帮派木料
	public const int GUILD_MINE			= 19;	// 帮派石料
	public const int GUILD_JADE			= 20;	// 帮派玉料
	public const int TITLE				= 21;	// 称号
	public const int BIND_SMONEY		= 22;	// 绑定元宝
	public const int COUPLE_EXP			= 23;	// 夫妻经验
	public const int BROTHER_EXP		= 24;	// 兄弟经验
	public const int COUNT				= 25;
}

/// <summary>
/// Each flag is a single bit from 0x0001 to 0x0020, so flags are combined with | and tested with
/// &amp;. For example, AUTO | MULTI_REQUEST is 0x0009, and all six together give 0x003F.
/// </summary>
public class QuestSubmitFlag
{
public const int AUTO 				= 0x0001;		// 领取任务奖励时自动完成任务
public const int OVER_MAP			= 0x0002;		// 提交任务时允许穿越地图
public const int NEXT_CONDITION 	= 0x0004;		// 完成一轮任务条件
public const int MULTI_REQUEST 		= 0x0008;		// 可以一次请求提交多次任务
public const int AUTO_START 		= 0x0010;		// 前置任务完成时，自动接任务（NPC对话需手动开始）

public const int AUTO_COLLECT 		= 0x0020;		// 自动收集（需要手动和收集物品交互）
}

/// <summary>
/// Codes start at 1 with no INVALID entry at 0.
/// </summary>
public class QuestGlobalRewardType
    {
	public const int PET = 1; // 共享宠物
	public const int CLIQUE = 2; // 共享结拜
}

/// <summary>
/// NONE is 0 and SUCCEED is 1, so success is tested against SUCCEED rather than zero. Failures run
/// from 2 to 26, with UNKNOWN last.
/// </summary>
public class QuestResult
{
	public const int NONE				= 0;
	public const int SUCCEED			= 1;
	public const int WTECH_INACTIVE		= 2;	// 江湖热度
	public const int PLAYER_MIN_LEVEL_LIMIT  	= 3;	// 接受任务的玩家等级不足
	public const int PLAYER_MAX_LEVEL_LIMIT 	= 4;	// 接受任务的玩家超过任务最大等级
	public const int JOB_LIMIT			= 5;	// 玩家职位不符
	public const int SOCIAL_LIMIT		= 6;	// 玩家社会身份不符
	public const int PRE_QUEST			= 7;	// 没有完成前置任务
	public const int REPEAT_ACCEPT		= 8;	// 该任务不能重复接取
	public const int FINISHED			= 9;	// 已经完成的任务，而且不允许重复接取
	public const int FINISH_COUNT_LIMIT	= 10;	// 完成的任务数超过上限
	public const int ACCEPTED_FULL		= 11;	// 已经接受的任务数到达上限
	public const int UNACCEPT			= 12;	// 任务没有接过
	public const int UNFINISH			= 13;	// 任务没有完成
	public const int BAG_NOT_ENOUGH		= 14;	// 玩家的背包不足够存储任务奖励的物品
	public const int ITEM_OWN_LIMIT		= 15;	// 玩家拥有的任务道具数量达到上限
	public const int ITEM_LOCK_OR_NOT_ENOUGH	= 16;	// 玩家锁定的任务道具数量达到上限, 或者数量不足
	public const int PET_BAG_NOT_ENOUGH	= 17;	// 玩家的宠物背包不足以存储任务奖励的物品
	public const int UNCHOICE_ITEM		= 18;	// 玩家没有选择奖励的道具（当任务提供选择道具时）
	public const int IN_CD				= 19;	// 该任务还在CD中
	public const int OPEN_GIFT_FAILED	= 20;	// 打开礼包失败
	public const int DISPLAY_TYPE_COUNT_LIMIT	= 21;	// 同一个展示类型的任务个数限制
	public const int ERROR_FACTION 		= 22;	// 接受任务的玩家阵营错误
	public const int FAILED				= 23;	// 任务失败
	public const int DISTANCE_LIMIT		= 24;	// 距离限制
	public const int NPC_INVALID		= 25;	// 节点无效，靠近的是不属于任务的节点
	public const int UNKNOWN			= 26;	// 未知错误
}

/// <summary>
/// Codes 1 to 3 name transfer targets, 0 marks none, and there is no MAX entry.
/// </summary>
public class QuestTransferType
{
	public const int INVALID				= 0;
	public const int TO_ACCEPT_NPC			= 1;
	public const int TO_SUBMIT_NPC			= 2;
	public const int TO_TARGET_NPC			= 3;
}

public class QuestPrize : Struct
{
	public const uint __VHASH__		    = 2115421592;
	/// <summary>
	/// prize_type holds a QuestPrizeType code from 0 to 24 as a ushort, and prize_value is a signed
	/// int, so a negative amount can be stored.
	/// </summary>
	public    ushort	prize_type;			// 奖励类型
	public    int	    prize_value;		// 奖励数值

	public QuestPrize() { }

	public static readonly object[] __META__ = new object[]
	{
		T.UnsignedInt16, "prize_type",
		T.Int32, "prize_value"
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

public class QuestFC : Struct
{
	public const uint __VHASH__			= 95915478;
	/// <summary>
	/// fc_type holds a FinishConditionType code as a ushort, while fc_type_id is a uint, wider than
	/// the ushort quest IDs in these records.
	/// </summary>
	public  ushort fc_type;
	public  uint fc_type_id;			// 条件ID

	public QuestFC() { }

	public static readonly object[] __META__ = new object[]
	{
		T.UnsignedInt16, "fc_type",
		T.UInt32, "fc_type_id"
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

} // namespace QuestDef
