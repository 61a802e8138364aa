/*
 * Defines the numeric ids and serialisable records for a game character. LimitPropertyType gives
 * an int id to each limited or counted per-role value, and ReincarnationResultType gives result
 * codes for reincarnation. Every class deriving from PKit.Struct follows one pattern. It has
 * public fields, a __VHASH__ constant returned by versionHash, and a static __META__ array
 * returned by metaData. That array lists each field, in declaration order, with a byte code for
 * its type. RoleSelectData nests a whole RoleDataWS, and RoleData nests two Vector2D positions. No
 * method computes anything; each only returns one of these constants.
 */
using System;
using System.Collections.Generic;

using PKit;
using BCL;
using SCL;

using TELNERIO.Common.Define;
using TELNERIO.Common.SealDef;

namespace TELNERIO.Common.RoleDef {
/// <summary>
/// Ids are not contiguous and are not declared in value order. A new id has to be checked against
/// every existing value rather than taken as the last line plus one. The largest id is 207, so
/// UInt16 fields such as RoleLimitProperty.LimitPropertyType and LimitProperty.pro_type can hold
/// any of them.
/// </summary>
public class LimitPropertyType
{
	/// <summary>
	/// 0 is reserved as INVALID, and 1 and 2 have no name, so the first named id is 3.
	/// </summary>
	public const int INVALID = 0;
	public const int JOBHUNKERLIMIT = 3; // 供SL对象使用
	public const int VIGOURREGENLIMIT = 4; // 供SL对象使用
	public const int VIMREGENLIMIT = 5; // 供SL对象使用
	public const int EFREGENLIMIT = 6; // 供SL对象使用

	public const int TRANSMIT = 7; // 传送	
	public const int BREATH = 8; // 免疫浪人吸气
	public const int RANDOM_SHOP_OPEN = 9; // 通告SL对象是否打开随机商店
	public const int DOUBLE_EXP = 10; // 通告SL对象是否双倍经验
	
	public const int GUILD_KICK_COUNT = 11;
	
	public const int PLAYER_EXERCISE_COUNT = 12; // 英雄练功
	public const int PLAYER_OFFLINE_EXERCISE_COUNT = 13; // 英雄练功
	
	/// <summary>
	/// BEGIN and END reuse the values of COMMON (31) and WEAK_FACTION_EVIL (50). A range test built
	/// on them must therefore include both ends, 31 &lt;= t &lt;= 50. The values 43 to 47 fall
	/// inside that range but have no name here.
	/// </summary>
	public const int QUEST_LIMIT_COUNT_BEGIN = 31;
	public const int QUEST_LIMIT_COUNT_COMMON = 31;
	public const int QUEST_LIMIT_COUNT_STORY = 32;
	public const int QUEST_LIMIT_COUNT_DAILY = 33;
	public const int QUEST_LIMIT_COUNT_JOB = 34;
	public const int QUEST_LIMIT_COUNT_MEDIUM_GUILD = 35;
	public const int QUEST_LIMIT_COUNT_OFFICIAL = 36;
	public const int QUEST_LIMIT_COUNT_AGENCY = 37;
	public const int QUEST_LIMIT_COUNT_REPEAT = 38;
	public const int QUEST_LIMIT_COUNT_ACTIVITY = 39;
	public const int QUEST_LIMIT_COUNT_HOLIDAY = 40;
	public const int QUEST_LIMIT_COUNT_JUSTICE = 41;
	public const int QUEST_LIMIT_COUNT_EVIL = 42;
	public const int QUEST_LIMIT_COUNT_BROTHER = 48;
	public const int QUEST_LIMIT_COUNT_WEAK_FACTION_JUSTICE = 49;
	public const int QUEST_LIMIT_COUNT_WEAK_FACTION_EVIL = 50;
	public const int QUEST_LIMIT_COUNT_END = 50;

	/// <summary>
	/// BEGIN (51) and END (62) likewise equal COMMON and EVIL. For COMMON through ACTIVITY, and for
	/// JUSTICE and EVIL, the multi-prize id is the matching quest-limit id plus 20. For example,
	/// DAILY 33 becomes 53 and EVIL 42 becomes 62.
	/// </summary>
	public const int QUEST_MULTI_PRIZE_COUNT_BEGIN = 51;
	public const int QUEST_MULTI_PRIZE_COUNT_COMMON = 51;
	public const int QUEST_MULTI_PRIZE_COUNT_STORY = 52;
	public const int QUEST_MULTI_PRIZE_COUNT_DAILY = 53;
	public const int QUEST_MULTI_PRIZE_COUNT_JOB = 54;
	public const int QUEST_MULTI_PRIZE_COUNT_MEDIUM_GUILD = 55;
	public const int QUEST_MULTI_PRIZE_COUNT_OFFICIAL = 56;
	public const int QUEST_MULTI_PRIZE_COUNT_AGENCY = 57;
	public const int QUEST_MULTI_PRIZE_COUNT_REPEAT = 58;
	public const int QUEST_MULTI_PRIZE_COUNT_ACTIVITY = 59;
	public const int QUEST_MULTI_PRIZE_COUNT_HOLIDAY = 40;
	public const int QUEST_MULTI_PRIZE_COUNT_JUSTICE = 61;
	public const int QUEST_MULTI_PRIZE_COUNT_EVIL = 62;
	public const int QUEST_MULTI_PRIZE_COUNT_END = 62;

	/// <summary>
	/// In each FREE/PAY pair from here through the EXCHANGE block, the PAY id is the FREE id plus
	/// 1, as in 70/71, 74/75 and 84/85. The value 76 has no name.
	/// </summary>
	public const int MG_FUND_DONATION_FREE_COUNT = 70;
	public const int MG_FUND_DONATION_PAY_COUNT = 71;
	public const int MG_TECH_DONATION_FREE_COUNT = 72;
	public const int MG_TECH_DONATION_PAY_COUNT = 73;
	
	public const int CITY_INVEST_FREE_COUNT = 74;
	public const int CITY_INVEST_PAY_COUNT = 75;
	public const int WTECH_DONATION_BUY_COUNT = 77;
	
	/// <summary>
	/// The SECRET_LAND and CHALLENGE ids are scattered, so their position in the file says nothing
	/// about their value. Each feature has a USED_FREE/PAY pair at consecutive values (78/79 and
	/// 93/94). Its BUYED id sits beside the other feature's at 100/101, and its LEFT_ENTER id at
	/// 110/111.
	/// </summary>
	public const int SECRET_LAND_USED_FREE_COUNT = 78;
	public const int SECRET_LAND_BUYED_COUNT = 100;
	public const int SECRET_LAND_PAY_COUNT = 79;
	public const int SECRET_LAND_LEFT_ENTER_COUNT = 110;
	public const int CHALLENGE_LEFT_ENTER_COUNT = 111;
	public const int CHALLENGE_BUYED_COUNT = 101;
	public const int CHALLENGE_USED_FREE_COUNT = 93;
	public const int CHALLENGE_PAY_COUNT = 94;
	
	public const int EXCHANGE_MONEY_FREE_COUNT = 80;
	public const int EXCHANGE_MONEY_PAY_COUNT = 81;
	public const int EXCHANGE_PUBLIC_SPELL_EXP_FREE_COUNT = 82;
	public const int EXCHANGE_PUBLIC_SPELL_EXP_PAY_COUNT = 83;
	public const int EXCHANGE_PET_EXP_FREE_COUNT = 84;
	public const int EXCHANGE_PET_EXP_PAY_COUNT = 85;
	public const int EXCHANGE_EF_FREE_COUNT = 86;
	public const int EXCHANGE_EF_PAY_COUNT = 87;
	public const int GET_STRENGTHEN_STONE_VALUE = 88;
	public const int GET_EXP_VALUE = 89;
	public const int GET_PET_EXP_VALUE = 90;
	public const int GET_EF_VALUE = 91;
	
	public const int GET_PUBLIC_SPELL_EXP_COUNT = 92;
	
	public const int SECURICAR_COUNT = 95;
	public const int SECURICAR_BUY_COUNT = 96;
	public const int SECURICAR_REFRESH_LEVEL = 97;
	public const int SECURICAR_REFRESH_COUNT = 98;
	
	public const int TREASUREHUNT = 99; // 找宝剩余数量
	
	public const int ARENA_3VS3_DOUBLE_REWARD = 102; // 3v3双倍次数
	public const int ARENA_6VS6_DOUBLE_REWARD = 103; // 6v6双倍次数
	
	public const int BUY_VIM_COUNT = 104;
	public const int BUY_VIGOUR_COUNT = 105;
	
	public const int USE_QUEST_TRANSFER_COUNT = 106; // 使用跳任务的次数（治愈泡泡）
	public const int GET_GIFT_COUNT = 107; // 领取每日运营活动礼品的次数
	public const int TENCENT_YELLOW_DAY_GIFT_COUNT = 108; // 腾讯黄钻每日领取礼包的次数
	public const int TENCENT_YELLOW_YEAR_DAY_GIFT_COUNT = 109; // 腾讯年费黄钻领取礼包的次数
	
	public const int GET_JUSTICE_VALUE = 112; // 任务DATA列表，仅用来给参数4获取到正义值返还之用
	public const int GET_FACTION_CREDIT_VALUE = 113; // 任务DATA列表，仅用来给参数4获取到政声返还之用
	public const int GET_FACTION_CONTRIBUTION_VALUE = 114; // 任务DATA列表，仅用来给参数4获取到势力贡献返还之用
	public const int FACTION_CONTRIBUTION_VALUE = 115; // 看是能否增加的数额，用于兵粮送粮任务每日贡献上限的判定
	public const int SPECIAL_TREASURE_COUNT = 116; // 特殊珍宝可挖掘的剩余次数
	
	public const int MG_PRAY_COUNT = 117; // 行会祈福次数
	
	public const int EXCHANGE_1_COUNT = 118; // IDIP使用的次数计数器1
	public const int EXCHANGE_2_COUNT = 119; // IDIP使用的次数计数器2
	public const int EXCHANGE_3_COUNT = 120; // IDIP使用的次数计数器3
	
	public const int LADDER_DAILY_PAYED_COUNT = 121; // 罪恶天梯每天付费购买挑战次数
	public const int LADDER_LEFT_COUNT = 122; // 罪恶天梯剩余挑战次数, 后端记录
	
	public const int FREE_VISIT_FATE_NPC_COUNT = 123; // 命运之轮免费次数
	public const int EVIL_MAP_LEFT_COUNT = 124; // 反暴战(罪恶活动)剩余次数
	public const int BLOOD_MAP_LEFT_COUNT = 125; // 血月活动剩余次数
	public const int RANDOM_SHOP_BUY_COUNT = 126; // 当天购买随机商店道具次数
	public const int ROLE_LIVENESS_VAL = 127; // 角色活跃值
	public const int RANDOM_SHOP_REFRESHED_COUNT = 128; // 当天刷新随机商店次数
	public const int SELF_CREATE_SKILL_RESEARCH_PAYED_COUNT = 129; // 购买免费研修次数
	public const int SELF_CREATE_SKILL_RESEARCH_LEFT_COUNT = 130; // 剩余研修次数
	
	/// <summary>
	/// Domain n maps to 130 + n for n from 1 to 15, so domain 7 is 137. The week and month card
	/// entries continue at 146 and 147.
	/// </summary>
	public const int TAKE_REWARD_COUNT_DOMAIN_1 = 131; // 分区1每日奖励领取总次数
	public const int TAKE_REWARD_COUNT_DOMAIN_2 = 132; // 分区2
	public const int TAKE_REWARD_COUNT_DOMAIN_3 = 133; // 分区3
	public const int TAKE_REWARD_COUNT_DOMAIN_4 = 134; // 分区4
	public const int TAKE_REWARD_COUNT_DOMAIN_5 = 135; // 分区5
	public const int TAKE_REWARD_COUNT_DOMAIN_6 = 136; // 分区6
	public const int TAKE_REWARD_COUNT_DOMAIN_7 = 137; // 分区7
	public const int TAKE_REWARD_COUNT_DOMAIN_8 = 138; // 分区8
	public const int TAKE_REWARD_COUNT_DOMAIN_9 = 139; // 分区9
	public const int TAKE_REWARD_COUNT_DOMAIN_10 = 140; // 分区10
	public const int TAKE_REWARD_COUNT_DOMAIN_11 = 141; // 分区11
	public const int TAKE_REWARD_COUNT_DOMAIN_12 = 142; // 分区12
	public const int TAKE_REWARD_COUNT_DOMAIN_13 = 143; // 分区13
	public const int TAKE_REWARD_COUNT_DOMAIN_14 = 144; // 分区14
	public const int TAKE_REWARD_COUNT_DOMAIN_15 = 145; // 分区15
	public const int TAKE_REWARD_COUND_WEEK_CARD = 146;
	public const int TAKE_REWARD_COUND_MONTH_CARD = 147;
	
	public const int ROLE_MG_ACTIVITY_COUNT = 148; // 家族活动完成人员数目
	
	/// <summary>
	/// The entry id for material scene n is 149 + n, and its purchase id is 10 higher. Scene 3, for
	/// example, enters with 152 and buys with 162. The values 155 to 159 have no name.
	/// </summary>
	public const int MATERIAL_GAMELEVEL_ENTER_COUNT_1 = 150; // 每日可进入材料本场景1 每日总个数
	public const int MATERIAL_GAMELEVEL_ENTER_COUNT_2 = 151; // 每日可进入材料本场景2
	public const int MATERIAL_GAMELEVEL_ENTER_COUNT_3 = 152; // 每日可进入材料本场景3
	public const int MATERIAL_GAMELEVEL_ENTER_COUNT_4 = 153; // 每日可进入材料本场景4
	public const int MATERIAL_GAMELEVEL_ENTER_COUNT_5 = 154; // 每日可进入材料本场景5
	
	public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_1 = 160; // 每日可购买材料本场景1(挑战证)
	public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_2 = 161; // 每日可购买材料本场景2
	public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_3 = 162; // 每日可购买材料本场景3
	public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_4 = 163; // 每日可购买材料本场景4
	public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_5 = 164; // 每日可购买材料本场景5
	
	/// <summary>
	/// Currency n uses 169 + n, so currency 2 is 171.
	/// </summary>
	public const int EXCHANGE_FREE_COUNT_1 = 170; // 每日兑换惩戒货币1（元宝） 可兑换个数
	public const int EXCHANGE_FREE_COUNT_2 = 171; // 每日兑换惩戒货币2（木材）
	public const int EXCHANGE_FREE_COUNT_3 = 172; // 每日兑换惩戒货币3（矿石）
	
	public const int TAKE_COUPLE_GIFT_COUNT = 181; // 领取每日情侣活动礼品的次数
	public const int TAKE_BROTHER_GIFT_COUNT = 182; // 领取每日义结金兰活动礼品的次数
	
	public const int DRAW_CHEST_COUNT = 190; // 家族秘藏每日寻祖抽取次数
	
	public const int DAILY_HELL_ENTER_COUNT = 191; // 冥土每日进入次数
	public const int DAILY_MARS_ENTER_COUNT= 192; // 荒星每日进入次数
	
	public const int EVIL_BUY_ENTER_COUNT = 201; // 反暴战(罪恶活动)可购买次数
	public const int BLOOD_BUY_ENTER_COUNT = 202; // 血月活动可购买次数
	
	public const int FINISH_FACTION_QUEST = 203; // 每日完成[势力]任务总次数
	
	public const int LIGHT_MOUNTAIN_RELIVE_COUNT = 204; // 轻松摸箱原地复活次数
	
	public const int TAKE_FACTION_GIFT_EVERYDAY = 205; // 每日领取势力礼包
	
	public const int ONE_YUAN_BUY_COUNT = 206; // 每日领取1元礼包次数
	
	public const int EVER_CARD_TAKE_GIFT_COUNT = 207; // 永久卡每日领取元宝次数
	
	/// <summary>
	/// MAX is one above the largest id, 207. A table indexed directly by these ids therefore needs
	/// MAX (208) slots, covering indices 0 to 207.
	/// </summary>
	public const int MAX = 208;
}

/// <summary>
/// Here 0 means success and failures count up from 1. SealResultCode differs: there 0 is INVALID
/// and success is 1. A result must therefore be compared with the SUCCESS of its own class, never
/// with a bare 0.
/// </summary>
public class ReincarnationResultType
{
	public const int SUCCESS = 0;
	public const int MONEY_LIMIT = 1; // 金钱不足
	public const int ITEM_LIMIT = 2; // 道具不足
}

/// <summary>
/// Per-role record with ids, name, channel, job, sex, level, map and instance location, status and
/// deletion time. In __META__ each name follows a byte code chosen by the field's C# type. The same
/// type gets the same code throughout these classes: UInt16 is 12, uint is 14, int is 13 and string
/// is 31. A new field's entry should copy the code of an existing field of the same type and keep
/// declaration order.
/// </summary>
public class RoleDataWS : PKit.Struct {
	/// <summary>
	/// Returned unchanged by versionHash. Nothing in the class derives it from the field list, so
	/// editing the fields leaves it as written.
	/// </summary>
	public const uint __VHASH__= 1411308209; 
	public UInt64 id; // 人物ID
	public uint account_id; // 帐号ID
	public string name; // 名字
	public string portal_flag; // 渠道
	public UInt16 job;
	public UInt16 sex;
	public UInt16 level; // 等级
	public UInt16 map_id;
	public UInt16 inst_map_id; // 副本场景ID
	public UInt16 role_status; // 角色状态
	public int destroy_time; // 角色删除时刻
	// ------ meta data versionHash: 1411308209
	public static readonly object[] __META__ = {(byte)16, "id", (byte)14, "account_id", (byte)31, "name", (byte)31, "portal_flag", (byte)12, "job", (byte)12, "sex", (byte)12, "level", (byte)12, "map_id", (byte)12, "inst_map_id", (byte)12, "role_status", (byte)13, "destroy_time" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	/// <summary>
	/// Returns the shared static array itself, not a copy. readonly only stops the reference from
	/// being replaced, so a caller that writes into the array changes the schema seen by every
	/// instance.
	/// </summary>
	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// Carries role identity together with connection data: account and channel strings, login ip, the
/// fep_uid / fep_client_conn_idx pair, scene_obj_id and role_privilege_type. Unlike RoleDataWS, it
/// has no level or map fields.
/// </summary>
public class RoleDataCS : PKit.Struct {
	public const uint __VHASH__= 1300637126; 
	public UInt64 role_id;
	public uint account_id; // 帐号ID
	public string account_name; // 帐号名
	public string platform_flag; // 平台
	public string portal_flag; // 渠道
	public string ip; // 登入IP
	public uint fep_uid;
	public uint fep_client_conn_idx;
	public string name; // 名字
	public UInt16 job;
	public UInt16 sex;
	public uint scene_obj_id; // 场景对象ID
	public UInt16 role_privilege_type;
	// ------ meta data versionHash: 1300637126
	public static readonly object[] __META__ = {(byte)16, "role_id", (byte)14, "account_id", (byte)31, "account_name", (byte)31, "platform_flag", (byte)31, "portal_flag", (byte)31, "ip", (byte)14, "fep_uid", (byte)14, "fep_client_conn_idx", (byte)31, "name", (byte)12, "job", (byte)12, "sex", (byte)14, "scene_obj_id", (byte)12, "role_privilege_type" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// Role summary with social and ranking fields: team, medium guild, online flag, login and creation
/// times, weight, combat value and justice value. Its first five fields match RoleDataCS in order
/// and type.
/// </summary>
public class RoleDataOS : PKit.Struct {
	public const uint __VHASH__= 3761454983; 
	public UInt64 role_id;
	public uint account_id; // 帐号ID
	public string account_name; // 帐号名
	public string platform_flag; // 平台
	public string portal_flag; // 渠道
	public string name; // 名字
	public UInt16 job;
	public UInt16 sex;
	public UInt16 level; // 等级
	public int contribution; // 势力贡献
	public UInt16 map_id; // 角色地图
	public uint scene_obj_id; // 接入角色对应的场景对象ID
	public bool online; // 在线为1，离线为0
	public uint team_id; // 队伍ID
	public UInt64 medium_guild_id; // 家族ID
	public uint role_logout_time; // 角色登出时间
	public uint role_create_time; // 角色创建时间
	public UInt16 weight_value; // 负重值
	public UInt16 tencent_yellow; // 是否腾讯黄钻
	public uint role_combat_value; // 角色战力
	public int justice_value; // 正义值(罪恶值)
	public uint join_mg_cd_expire;
	// ------ meta data versionHash: 3761454983
	public static readonly object[] __META__ = {(byte)16, "role_id", (byte)14, "account_id", (byte)31, "account_name", (byte)31, "platform_flag", (byte)31, "portal_flag", (byte)31, "name", (byte)12, "job", (byte)12, "sex", (byte)12, "level", (byte)13, "contribution", (byte)12, "map_id", (byte)14, "scene_obj_id", (byte)1, "online", (byte)14, "team_id", (byte)16, "medium_guild_id", (byte)14, "role_logout_time", (byte)14, "role_create_time", (byte)12, "weight_value", (byte)12, "tencent_yellow", (byte)14, "role_combat_value", (byte)13, "justice_value", (byte)14, "join_mg_cd_expire" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// Extra per-role data kept apart from RoleDataWS. It holds three uint reset times (plain, week and
/// month), instance state, the creation time, status_flag and the last public trigger time.
/// </summary>
public class RoleDataWSExtend : PKit.Struct {
	public const uint __VHASH__= 2181910623; 
	public uint last_reset_time;
	public uint last_week_reset_time;
	public uint last_month_reset_time;
	public bool is_in_instance;
	public uint role_create_time; // 角色创建时间
	public UInt64 instance_common_field;
	public UInt16 status_flag;
	public uint public_trigger_time; // 角色最近一次触发公共事件的时间
	// ------ meta data versionHash: 2181910623
	public static readonly object[] __META__ = {(byte)14, "last_reset_time", (byte)14, "last_week_reset_time", (byte)14, "last_month_reset_time", (byte)1, "is_in_instance", (byte)14, "role_create_time", (byte)16, "instance_common_field", (byte)12, "status_flag", (byte)14, "public_trigger_time" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// Full character state: base attributes, pools with current, max and regen values, and combat
/// ratings. It also holds social, currency and faction values, plus two placements: pos and dir on
/// map_id, and inst_pos and inst_dir inside inst_map_id. pos and inst_pos are Vector2D, so their
/// __META__ entries carry typeof(Vector2D) after the name.
/// </summary>
public class RoleData : PKit.Struct {
	public const uint __VHASH__= 2759102263; 
	public UInt64 id; // 人物ID
	public uint account_id; // 帐号ID
	public string name; // 名字
	public UInt16 job;
	public UInt16 sex;
	/// <summary>
	/// level is signed here, while RoleDataWS and RoleDataOS declare it UInt16. A level copied
	/// between them keeps its value only in the shared range, 0 to 32767.
	/// </summary>
	public Int16 level; // 等级
	public Int16 STR; // 力量（近战攻击力）
	public Int16 AGI; // 敏捷（远程攻击力）
	public Int16 VIT; // 力量（物防）
	public Int16 SPI; // 精神（HP回复）
	public Int16 INT; // 精神（魔攻）
	public Int16 MAG; // 魔力（魔防）
	public int hp; // 生命值 
	public int hp_max; // 生命值上限
	public int hp_regen; // 生命周期恢复
	public int mp; // 魔法值
	public int mp_max; // 魔法值上限
	public int mp_regen; // 魔法周期恢复
	public int power; // 法力值（如忍术羽毛，天狐技能消耗等等）
	public int power_max; // 法力值上限
	public int power_regen; // 法力周期恢复
	public int EF; // 道德值
	public int EF_max; // 道德值上限
	public int EF_regen; // 道德值周期恢复
	public Int16 thew; // 体力
	public Int16 thew_max;
	public Int16 vigour; // 活力
	public Int16 vigour_max;
	public int vim; // 精力
	public int vim_max;
	public int melee_attack; // 近战攻击力
	public int magic_attack; // 魔法攻击力
	public int magic_cure; // 魔法柷福效果 
	public int magic_cure_reduce_rate; // 魔法抵挡效果减免
	public int melee_armor; // 物理防御（由物防和物理抗性修饰）
	public int magic_armor; // 魔法防御（由魔防和魔法抗性修饰）
	public int melee_attack_hit_value; // 物理攻击命中
	public int magic_attack_hit_value; // 魔法攻击命中
	public int dodge_value; // 闪避
	public int melee_critical_value; // 物理暴击
	public int magic_critical_value; // 魔法暴击
	public int critical_reduce_value; // 暴击抵挡
	public int critical_damage_value; // 暴击伤害
	public int critical_damage_reduce_value; // 暴击伤害减免
	public int challenge_value; // 挑战力，组合属性（伤害相关的属性已经转换为百分比，即c类型的属性，所以攻击力不计算在内）。有公式，可参考策划案
	public int move_speed; // 移动速度,0~32767，值越大速度越快,1000=1秒移动1米
	public Int16 attack_frequency; // 攻击频率（比如拔刀状态下，刀剑攻击次数），只保存该属性值，百分比（当然不排除为负值）
	public Int16 injury_value; // 伤痕度（记录死亡增长的次数）
	public int justice_value; // 正义值
	public Int16 crime_value; // 罪恶值
	/// <summary>
	/// exp is the only Int64 in this class, so experience can exceed the int range used by the
	/// other counters.
	/// </summary>
	public Int64 exp;
	public int fame; // 名望（军衔）
	public UInt16 social; // 社交
	public Int16 lucky; // 运气
	public UInt16 map_id; // 角色地图
	public Vector2D pos; // 角色地图内坐标
	public float dir;
	public UInt64 couple_id; // 情侣ID
	public UInt64 medium_guild_id; // 家族ID
	public int money; // 金钱
	public int smoney; // 银两
	public int bind_money; // 绑定金钱
	public int bind_smoney; // 绑定银两
	public UInt16 inst_map_id; // 副本场景ID
	public Vector2D inst_pos; // 副本场景中坐标
	public float inst_dir;
	public int contribution; // 势力贡献
	public int ladder_credit; // 余额天梯积分（暂时只用于结算区分是当前输赢还是净赢，其他地方用role_extend.ladder_credit）
	public UInt16 ladder_max_rank; // 罪恶天梯的历史最大排名（sl绩效排名多停留的次数用的是role_ext里计数器的数据）
	public int pre_justice_value; // 人物正义值上一个tick的值，用于修改了正义值后再反应回正义天平结构
	public int faction_credit_value; // 势力声望值
	public int faction_contribution_value; // 势力贡献
	public int job_credit; // 职业实力
	public int job_contribution; // 职业成就
	public uint role_create_time; // 人物创建时间
	public int login_day_count; // 玩家登录天数
	// ------ meta data versionHash: 2759102263
	public static readonly object[] __META__ = {(byte)16, "id", (byte)14, "account_id", (byte)31, "name", (byte)12, "job", (byte)12, "sex", (byte)11, "level", (byte)11, "STR", (byte)11, "AGI", (byte)11, "VIT", (byte)11, "SPI", (byte)11, "INT", (byte)11, "MAG", (byte)13, "hp", (byte)13, "hp_max", (byte)13, "hp_regen", (byte)13, "mp", (byte)13, "mp_max", (byte)13, "mp_regen", (byte)13, "power", (byte)13, "power_max", (byte)13, "power_regen", (byte)13, "EF", (byte)13, "EF_max", (byte)13, "EF_regen", (byte)11, "thew", (byte)11, "thew_max", (byte)11, "vigour", (byte)11, "vigour_max", (byte)13, "vim", (byte)13, "vim_max", (byte)13, "melee_attack", (byte)13, "magic_attack", (byte)13, "magic_cure", (byte)13, "magic_cure_reduce_rate", (byte)13, "melee_armor", (byte)13, "magic_armor", (byte)13, "melee_attack_hit_value", (byte)13, "magic_attack_hit_value", (byte)13, "dodge_value", (byte)13, "melee_critical_value", (byte)13, "magic_critical_value", (byte)13, "critical_reduce_value", (byte)13, "critical_damage_value", (byte)13, "critical_damage_reduce_value", (byte)13, "challenge_value", (byte)13, "move_speed", (byte)11, "attack_frequency", (byte)11, "injury_value", (byte)13, "justice_value", (byte)11, "crime_value", (byte)15, "exp", (byte)13, "fame", (byte)12, "social", (byte)11, "lucky", (byte)12, "map_id", (byte)102, "pos", typeof(Vector2D), (byte)21, "dir", (byte)16, "couple_id", (byte)16, "medium_guild_id", (byte)13, "money", (byte)13, "smoney", (byte)13, "bind_money", (byte)13, "bind_smoney", (byte)12, "inst_map_id", (byte)102, "inst_pos", typeof(Vector2D), (byte)21, "inst_dir", (byte)13, "contribution", (byte)13, "ladder_credit", (byte)12, "ladder_max_rank", (byte)13, "pre_justice_value", (byte)13, "faction_credit_value", (byte)13, "faction_contribution_value", (byte)13, "job_credit", (byte)13, "job_contribution", (byte)14, "role_create_time", (byte)13, "login_day_count" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// Per-role counters and timers kept outside RoleData. It holds online times, bag and repository
/// extension counts, regen countdowns, a crime-decrease countdown and three uint bitmaps.
/// </summary>
public class RoleDataExtend : PKit.Struct {
	public const uint __VHASH__= 2996157096; 
	public uint last_logout_time; // 上次离线时间
	public uint OL_total_time; // 总在线时间
	public UInt16 bag_extend; // 背包扩充次数
	public UInt16 repository_extend; // 仓库扩充次数
	public UInt16 invest_counter; // 城市投资计数器
	/// <summary>
	/// These remaining-time fields are uint, so subtracting more than the stored value wraps to a
	/// large number in unchecked code instead of going below zero. The result needs clamping at 0.
	/// </summary>
	public uint EFRegenLeftTime; // 道德回复剩余时间，用此法替代了以前的多次order回码
	public uint VIMRegenLeftTime; // 精力回复剩余时间，用此法替代了以前的多次order回码
	public uint VIGORRegenLeftTime; // 体力回复剩余时间，用此法替代了以前的多次order回码
	public uint InjuryRegenLeftTimer; // 伤痕度回复剩余时间
	public UInt16 exec_multi; // 精英倍数
	public UInt16 CrimeDecLeftTicks; // 罪恶值减少剩余时间
	public UInt16 remain_wtech_donation_count; // 军团科技剩余可兑换次数
	/// <summary>
	/// Each of these uint bitmaps has 32 bits, so at most 32 distinct codes or flags fit in one
	/// field. Bit i is read with (value &gt;&gt; i) &amp; 1.
	/// </summary>
	public uint redeem_code_bit_value; // 兑换码位图
	public uint once_status; // 玩家状态位图
	public uint once_flag; // 所有只运行一次功能，做个标记
	public uint aux_bot_protect_time; // 挂机辅助结束保护时间
	public uint OL_daily_time; // 每日在线时间
	public UInt16 weight_value; // 负重值
	public uint invest_plan_buy_time; // 幻影之城计划投资购买时间
	// ------ meta data versionHash: 2996157096
	public static readonly object[] __META__ = {(byte)14, "last_logout_time", (byte)14, "OL_total_time", (byte)12, "bag_extend", (byte)12, "repository_extend", (byte)12, "invest_counter", (byte)14, "EFRegenLeftTime", (byte)14, "VIMRegenLeftTime", (byte)14, "VIGORRegenLeftTime", (byte)14, "InjuryRegenLeftTimer", (byte)12, "exec_multi", (byte)12, "CrimeDecLeftTicks", (byte)12, "remain_wtech_donation_count", (byte)14, "redeem_code_bit_value", (byte)14, "once_status", (byte)14, "once_flag", (byte)14, "aux_bot_protect_time", (byte)14, "OL_daily_time", (byte)12, "weight_value", (byte)14, "invest_plan_buy_time" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}
	
/// <summary>
/// Embeds a whole RoleDataWS plus display data for one role. In __META__, role_ws carries
/// typeof(RoleDataWS) after its name. disp_items gets an extra leading code, 111, before the UInt16
/// code 12, which is the same prefix NewGuideData puts before its UInt64 list.
/// </summary>
public class RoleSelectData : PKit.Struct {
	public const uint __VHASH__= 2379291279; 
	public RoleDataWS role_ws;
	/// <summary>
	/// The field has no initializer, so it stays null until something assigns a list.
	/// </summary>
	public List<UInt16> disp_items;
	public UInt16 item_gem_total_level;
	public UInt16 item_improve_total_level;
	public bool is_dress_visible;
	public UInt16 wing_lv;
	// ------ meta data versionHash: 2379291279
	public static readonly object[] __META__ = {(byte)102, "role_ws", typeof(RoleDataWS), (byte)111, (byte)12, "disp_items", (byte)12, "item_gem_total_level", (byte)12, "item_improve_total_level", (byte)1, "is_dress_visible", (byte)12, "wing_lv" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// One row per limited value: a type id, reset type, upper limit, recovery amount and name. Inside
/// this class the simple name LimitPropertyType refers to this UInt16 field, not to the constant
/// class. LimitPropertyType.X would not compile here, so the constants must be reached through
/// TELNERIO.Common.RoleDef.LimitPropertyType.
/// </summary>
public class RoleLimitProperty : PKit.Struct {
	public const uint __VHASH__= 3193715871; 
	public UInt16 LimitPropertyType;
	public UInt16 ResetType;
	public uint UpperLimitValue;
	public uint RecoverValue;
	public string LimitPropertyName;
	// ------ meta data versionHash: 3193715871
	public static readonly object[] __META__ = {(byte)12, "LimitPropertyType", (byte)12, "ResetType", (byte)14, "UpperLimitValue", (byte)14, "RecoverValue", (byte)31, "LimitPropertyName" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}
	
/// <summary>
/// A bare type/value pair. An int constant from LimitPropertyType can be assigned to pro_type
/// without a cast, because constant expressions in range convert implicitly. A non-constant int
/// needs an explicit (UInt16) cast.
/// </summary>
public class LimitProperty : PKit.Struct {
	public const uint __VHASH__= 852199715; 
	public UInt16 pro_type;
	public uint pro_value;
	// ------ meta data versionHash: 852199715
	public static readonly object[] __META__ = {(byte)12, "pro_type", (byte)14, "pro_value" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// Holds only a list of UInt64 values. Nothing here limits its length or order, and it stays null
/// until assigned.
/// </summary>
public class NewGuideData : PKit.Struct {
	public const uint __VHASH__= 960285633; 
	public List<UInt64> data;
	// ------ meta data versionHash: 960285633
	public static readonly object[] __META__ = {(byte)111, (byte)16, "data" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

/// <summary>
/// Ties role_id to the character name and to the same account, platform and channel strings that
/// RoleDataCS and RoleDataOS carry.
/// </summary>
public class RoleIDAndName : PKit.Struct {
	public const uint __VHASH__= 144505016; 
	public UInt64 role_id;
	public string name;
	public string account_name;
	public string platform_flag;
	public string portal_flag;
	// ------ meta data versionHash: 144505016
	public static readonly object[] __META__ = {(byte)16, "role_id", (byte)31, "name", (byte)31, "account_name", (byte)31, "platform_flag", (byte)31, "portal_flag" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

}
