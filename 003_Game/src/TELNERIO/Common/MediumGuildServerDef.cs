/*
 * Declares the server-side medium-guild records: member and guild profiles, row shapes for guild
 * base data, technologies, members, join applications, former members and role profiles, and a
 * family of DBEventParams* payloads named after guild events. Every class derives from
 * PKit.Struct. Each overrides versionHash() to return its own constant and metaData() to return a
 * shared static array that pairs a tag byte with each field name in declaration order. Nested
 * records add a typeof after the name, and list fields take an extra leading byte before the
 * element's tag. Several payloads embed the row types declared here or records from
 * MediumGuildDef.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using string_ = System.String;

namespace TELNERIO.Common {
namespace MediumGuildServerDef {
public class @_ {  // used for const
/// <summary>
/// Typed short, so it widens implicitly into an int field such as
/// DBEventParamsRegularResetDaily.credit_delta_percent, and its negative sign survives that
/// conversion.
/// </summary>
public const short MG_MEMBER_CREDIT_DAY_CHANGE_PERCENT = -1;  // 每日帮会贡献减少相应百分比
}

/// <summary>
/// Used as the element type of MGProfile.techs. It holds only an effect type and value, with no
/// technology id or level, unlike the MediumGuildTechDataDBR row.
/// </summary>
public class MGTechProfile : PKit.Struct {
  public const uint __VHASH__ = 438997520;
public ushort TechnologyEffectType;  // 科技效果类型
public uint TechnologyEffectValue;  // 科技效果值
  public static readonly object[] __META__ = new object[] {
    (byte)12, "TechnologyEffectType", (byte)14, "TechnologyEffectValue" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}

/// <summary>
/// Ties one role to its guild through mg_id and role_id. authority_value is a uint, the same width
/// as MediumGuildMemberDataDBR.AuthorityValue, so values copy between the two without narrowing.
/// </summary>
public class MGMemberProfile : PKit.Struct {
  public const uint __VHASH__ = 1223029401;
public ulong mg_id;  // 中型帮会唯一id
public ulong role_id;  // 角色唯一ID
public uint scene_obj_id;  // 这个角色在地图中的id
public uint authority_value;  // 权限值
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "role_id", (byte)14, "scene_obj_id", (byte)14, "authority_value" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}

public class MGProfile : PKit.Struct {
  public const uint __VHASH__ = 2368840774;
public ulong mg_id;  // 中型帮会唯一id
public string mg_name;  // 中型帮会名字
public uint mg_channel_id;  // 帮会聊天频道id
public short mg_faction_level;  // 阵营信息
public ushort mg_scale_level;  // 规模等级
/// <summary>
/// A list field: its __META__ entry starts with an extra byte ahead of the nested-record tag, then
/// the name and typeof(MGTechProfile), four slots in all.
/// </summary>
public List<MGTechProfile> techs;
/// <summary>
/// friend_list and enemy_list are lists of guild ids of the same ulong type as mg_id, and nothing
/// in this type limits their length. The base row, in contrast, stores exactly two friend and two
/// enemy ids in fixed fields.
/// </summary>
public List<ulong> friend_list;
public List<ulong> enemy_list;
public bool has_manor;  // 是否有庄园
/// <summary>
/// A signed int, whereas DomainDetailData.attack_mg_combat_val and
/// MediumGuildDomainTemplate.ReqCombatValue are uint. In C#, mixing int and uint in arithmetic or
/// comparisons promotes both to long.
/// </summary>
public int mg_combat_value;  // 帮会总战力
  /// <summary>
  /// Entries here cannot be read as fixed pairs: plain fields take two slots, the techs entry takes
  /// four, and each ulong list takes three.
  /// </summary>
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)31, "mg_name", (byte)14, "mg_channel_id", (byte)11, "mg_faction_level",
    (byte)12, "mg_scale_level",
    (byte)111, (byte)102, "techs", typeof(MGTechProfile),
    (byte)111, (byte)16, "friend_list",
    (byte)111, (byte)16, "enemy_list",
    (byte)1, "has_manor", (byte)13, "mg_combat_value" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}

/// <summary>
/// One guild's stored base row. Relations sit in exactly two enemy and two friend id slots, so at
/// most two of each fit here. SetFriendCount and SetEnemyCount are separate ushort counters kept
/// beside those slots.
/// </summary>
public class MediumGuildBaseDataDBR : PKit.Struct
{
  public const uint __VHASH__ = 2629546023;
  public ulong MGID;  // 帮派ID
  public string Name;  // 帮派名称
  public ulong LeaderID;  // 帮主ID
  public string Bulletin;  // 公告
  public string Tenet;  // 宗旨
  public ushort ScaleLevel;  // 规模等级
  /// <summary>
  /// Fund, Wood, Mine and Jade are signed int. That is wider than the ushort Occupy* and Daily*
  /// amounts in MediumGuildDomainTemplate, so any single template amount fits.
  /// </summary>
  public int Fund;  // 帮派勋章
  public int TechnologyExp;  // 科技培养经验
  public short FactionLevel;  // 阵营等级
  public ulong EnemyMGID1; // 敌对帮派ID1
  public ulong EnemyMGID2;  // 敌对帮派ID2
  public ulong FriendMGID1; // 友好帮派ID1
  public ulong FriendMGID2; // 友好帮派ID2
  public ushort SetFriendCount;  // 设置友好次数
  public ushort SetEnemyCount;  // 设置敌对次数
  public uint FoundTime;  // 帮派创建时间
  public ulong FounderID;  // 创建者ID
  public uint Status;  // 状态
  public bool IsActive;  // 帮派是否生效
  public int Wood;  // 帮派木材
  public int Mine;  // 帮派矿石
  public int Jade;  // 帮派玉石
  /// <summary>
  /// A uint like DomainProfileData.protect_expire_time and DomainData4SL.protect_expire_time, so it
  /// copies to those fields without conversion.
  /// </summary>
  public uint DeclareProtectExpireTime;  // 宣战保护过期时间
  public static readonly object[] __META__ = new object[] {
    (byte)16, "MGID", (byte)31, "Name", (byte)16, "LeaderID", (byte)31, "Bulletin", (byte)31, "Tenet",
    (byte)12, "ScaleLevel", (byte)13, "Fund", (byte)13, "TechnologyExp", (byte)11, "FactionLevel",
    (byte)16, "EnemyMGID1", (byte)16, "EnemyMGID2", (byte)16, "FriendMGID1", (byte)16, "FriendMGID2",
    (byte)12, "SetFriendCount", (byte)12, "SetEnemyCount", (byte)14, "FoundTime", (byte)16, "FounderID",
    (byte)14, "Status", (byte)1, "IsActive", (byte)13, "Wood", (byte)13, "Mine", (byte)13, "Jade",
    (byte)14, "DeclareProtectExpireTime" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Carries a guild id and a technology id together with that technology's level and experience.
/// MGProfile.techs carries only effect type and value, so level and experience are held here.
/// </summary>
public class MediumGuildTechDataDBR : PKit.Struct
{
  public const uint __VHASH__ = 457561055;
  public ulong MGID;  // 帮派
  public ushort TechID;  // 科技ID
  public ushort TechLevel;  // 科技等级
  public int TechExp;  // 科技经验
  public static readonly object[] __META__ = new object[] {
    (byte)16, "MGID", (byte)12, "TechID", (byte)12, "TechLevel", (byte)13, "TechExp" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class MediumGuildMemberDataDBR : PKit.Struct
{
  public const uint __VHASH__ = 2583873949;
  public ulong MemberID;  // 成员ID
  public ulong MGID;  // 角色所属的帮派ID
  /// <summary>
  /// TitleLevel and CreditValue reappear as title_level and credit_value in the credit-change,
  /// donation and level-up payloads. Each of those events carries a member's title and credit side
  /// by side.
  /// </summary>
  public ushort TitleLevel;  // 帮派职位级别
  public int CreditValue;  // 帮派贡献度
  public uint AuthorityValue;  // 帮派权限值
  public ushort FlagVal;  // 标记
  public static readonly object[] __META__ = new object[] {
    (byte)16, "MemberID", (byte)16, "MGID", (byte)12, "TitleLevel", (byte)13, "CreditValue",
    (byte)14, "AuthorityValue", (byte)12, "FlagVal" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Holds no guild id, so the role is identified only by role_id. The block comments split it into
/// basic character data and combat-related values.
/// </summary>
public class MediumGuildRoleProfileInitDataDBR : PKit.Struct
{
  public const uint __VHASH__ = 3141931451;
  // 玩家角色数据
  public ulong role_id;
  public string name;  // 名字
  public ushort job;  // 职业
  public ushort sex;  // 性别
  public ushort level;  // 等级
  public int contribution;  // 贡献
  public ushort map_id;  // 当前地图id
  public uint role_logout_time;  // 离线时长
  // 角色战力相关
  public ushort weight_value;  // 战力权重
  public int justice_value;  // 正义值
  public int combat_value;  // 战力值
  public static readonly object[] __META__ = new object[] {
    (byte)16, "role_id", (byte)31, "name", (byte)12, "job", (byte)12, "sex", (byte)12, "level",
    (byte)13, "contribution", (byte)12, "map_id", (byte)14, "role_logout_time",
    (byte)12, "weight_value", (byte)13, "justice_value", (byte)13, "combat_value" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Links an applicant to a guild with an application time. DBEventParamsJoinApplication carries the
/// same three values plus is_cancel.
/// </summary>
public class MediumGuildJoinApplicationDataDBR : PKit.Struct
{
  public const uint __VHASH__ = 2309619923;
  public ulong                  MGID;  // 帮派ID
  public ulong                  ApplicantID;  // 申请者ID
  public uint                   ApplicationTime;  // 申请时间
  public static readonly object[] __META__ = new object[] {
    (byte)16, "MGID", (byte)16, "ApplicantID", (byte)14, "ApplicationTime" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Holds the same three values as DBEventParamsMemberQuit (mg_id, member_id, credit_value), but
/// under row-style names.
/// </summary>
public class MediumGuildHistoryMemberDataDBR : PKit.Struct
{
  public const uint __VHASH__ = 1997233929;
  public ulong                  MemberID;  // 成员ID
  public ulong                  MGID;  // 帮派ID
  public int                    CreditValue;   // 帮派贡献度
  public static readonly object[] __META__ = new object[] {
    (byte)16, "MemberID", (byte)16, "MGID", (byte)13, "CreditValue" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// pos_x and pos_y are the only float fields in this file, and their __META__ tag differs from
/// every integer tag used here.
/// </summary>
public class CallNpcData : PKit.Struct
{
  public const uint __VHASH__ = 3155763121;
  public ushort npc_template;  // npc模板id
  public ushort manor_pos_id;  // 庄园坐标
  public ushort npc_type;  // npc类型
  public float pos_x;  // npc坐标 0 - 100 float
  public float pos_y;
  /// <summary>
  /// A signed int, unlike the uint time values used elsewhere in this file.
  /// </summary>
  public int npc_cd;
  public static readonly object[] __META__ = new object[] {
    (byte)12, "npc_template", (byte)12, "manor_pos_id", (byte)12, "npc_type",
    (byte)21, "pos_x", (byte)21, "pos_y", (byte)13, "npc_cd" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// A reduced form of DomainProfileData with only the domain, the owning guild and the occupied
/// flag. The guild name, faction, war status and protection time are left out.
/// </summary>
public class DomainMapMG : PKit.Struct
{
  public const uint __VHASH__ = 3093001529;
  public ushort domain_id;
  public ulong mg_id;
  public bool is_real_occupied;
  public static readonly object[] __META__ = new object[] {
    (byte)12, "domain_id", (byte)16, "mg_id", (byte)1, "is_real_occupied" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

// 发送给Scene服务器的内容
public class DomainData4SL : PKit.Struct
{
  public const uint __VHASH__ = 530335615;
  public ushort domain_id;
  public ulong owner_mg_id;  // 原拥有者
  /// <summary>
  /// attack_mg_id, bid_mg_fund and ready_expire_time match the same-named DomainDetailData fields.
  /// The rest match DomainProfileData, minus the guild name, faction level and war status.
  /// </summary>
  public ulong attack_mg_id;
  public int bid_mg_fund;
  public uint protect_expire_time;
  public uint ready_expire_time;
  public bool is_real_occupied;
  public static readonly object[] __META__ = new object[] {
    (byte)12, "domain_id", (byte)16, "owner_mg_id", (byte)16, "attack_mg_id", (byte)13, "bid_mg_fund",
    (byte)14, "protect_expire_time", (byte)14, "ready_expire_time", (byte)1, "is_real_occupied" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Pairs a guild with a target guild in the same mg_id/tar_mg_id shape as the friend and enemy
/// payloads below, but with no flag or fund.
/// </summary>
public class MGManorWar4SL : PKit.Struct
{
  public const uint __VHASH__ = 1715009390;
  public ulong mg_id;
  public ulong tar_mg_id;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "tar_mg_id" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Bundles a full base row and the leader's member row as nested records. Technologies travel as a
/// single string rather than as MediumGuildTechDataDBR records, and this type does not define that
/// string's format.
/// </summary>
public class DBEventParamsBuild : PKit.Struct
{
  public const uint __VHASH__ = 2989689101;
  public MediumGuildBaseDataDBR base_dbr;
  public MediumGuildMemberDataDBR leader_dbr;
  public string techs_dbr_str;
  public static readonly object[] __META__ = new object[] {
    (byte)102, "base_dbr", typeof(MediumGuildBaseDataDBR),
    (byte)102, "leader_dbr", typeof(MediumGuildMemberDataDBR),
    (byte)31, "techs_dbr_str" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Wraps a single member row, listed in __META__ in the nested three-slot form.
/// </summary>
public class DBEventParamsJoin : PKit.Struct
{
  public const uint __VHASH__ = 1993899113;
  public MediumGuildMemberDataDBR member_dbr;
  public static readonly object[] __META__ = new object[] {
    (byte)102, "member_dbr", typeof(MediumGuildMemberDataDBR) };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DBEventParamsMemberQuit : PKit.Struct
{
  public const uint __VHASH__ = 3863152264;
  public ulong mg_id;
  public ulong member_id;
  public int credit_value;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "member_id", (byte)13, "credit_value" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Holds the departing leader's id and credit alongside the successor's id, an authority value and
/// a title level.
/// </summary>
public class DBEventParamsLeaderQuit : PKit.Struct
{
  public const uint __VHASH__ = 2288965591;
  public ulong mg_id;
  public ulong old_leader_id;
  public int old_leader_credit_value;
  public ulong new_leader_id;
  public uint leader_authority_value;
  public ushort leader_title_level;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "old_leader_id", (byte)13, "old_leader_credit_value",
    (byte)16, "new_leader_id", (byte)14, "leader_authority_value", (byte)12, "leader_title_level" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Unlike DBEventParamsLeaderQuit, this payload keeps a title level for the old leader and drops
/// the old leader's credit.
/// </summary>
public class DBEventParamsAppointLeader : PKit.Struct
{
  public const uint __VHASH__ = 2055633998;
  public ulong mg_id;
  public ulong old_leader_id;
  public ulong new_leader_id;
  public uint leader_authority_value;
  public ushort leader_title_level;
  public ushort old_leader_title_level;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "old_leader_id", (byte)16, "new_leader_id",
    (byte)14, "leader_authority_value", (byte)12, "leader_title_level", (byte)12, "old_leader_title_level" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Same mg_id, id and credit trio as DBEventParamsMemberQuit, with the member named leader_id.
/// </summary>
public class DBEventParamsDismiss : PKit.Struct
{
  public const uint __VHASH__ = 1858037912;
  public ulong mg_id;
  public ulong leader_id;
  public int credit_value;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "leader_id", (byte)13, "credit_value" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// The tenet and bulletin payloads share one shape, a guild id and a free string, matching the
/// Tenet and Bulletin columns of the base row.
/// </summary>
public class DBEventParamsTenet : PKit.Struct
{
  public const uint __VHASH__ = 997378542;
  public ulong mg_id;
  public string tenet;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)31, "tenet" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DBEventParamsBulletin : PKit.Struct
{
  public const uint __VHASH__ = 2854097106;
  public ulong mg_id;
  public string bulletin;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)31, "bulletin" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// is_cancel comes first here and in __META__, so the field order differs from
/// MediumGuildJoinApplicationDataDBR even though the other three values match.
/// </summary>
public class DBEventParamsJoinApplication : PKit.Struct
{
  public const uint __VHASH__ = 1699372114;
  public bool                 is_cancel;  // 是否是取消申请
  public ulong                mg_id;
  public ulong                applicant_id;
  public uint                 application_time;
  public static readonly object[] __META__ = new object[] {
    (byte)1, "is_cancel", (byte)16, "mg_id", (byte)16, "applicant_id", (byte)14, "application_time" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// member_id and authority_value match MediumGuildMemberDataDBR.MemberID and AuthorityValue in
/// type.
/// </summary>
public class DBEventParamsAuthority : PKit.Struct
{
  public const uint __VHASH__ = 992168823;
  public ulong mg_id;
  public ulong member_id;  // 成员id
  public uint   authority_value;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "member_id", (byte)14, "authority_value" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Carries the guild's scale level and fund together with one member's title and credit. A single
/// event therefore holds values for both the base row and one member row.
/// </summary>
public class DBEventParamsLevelUpScale : PKit.Struct
{
  public const uint __VHASH__ = 1893890682;
  public ulong mg_id;
  public ushort scale_level;
  public ulong member_id;
  public ushort title_level;
  public int credit_value;
  public int mg_fund;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)12, "scale_level", (byte)16, "member_id", (byte)12, "title_level",
    (byte)13, "credit_value", (byte)13, "mg_fund" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// One event holds the guild fund, one technology's id and experience, and the donor's title and
/// credit. donation_for_tech_id is a ushort like TechID, so it copies across directly.
/// </summary>
public class DBEventParamsDonation : PKit.Struct
{
  public const uint __VHASH__ = 2936560426;
  public ulong mg_id;
  public int mg_fund;
  public ushort donation_for_tech_id;
  public int donation_for_tech_exp;
  public ulong member_id;
  public ushort title_level;
  public int credit_value;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)13, "mg_fund", (byte)12, "donation_for_tech_id", (byte)13, "donation_for_tech_exp",
    (byte)16, "member_id", (byte)12, "title_level", (byte)13, "credit_value" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Holds all four guild resources plus guild-wide technology experience, and also the changed
/// technology's id, level and experience. These are values for the base row and one
/// MediumGuildTechDataDBR row.
/// </summary>
public class DBEventParamsLevelUpTech : PKit.Struct
{
  public const uint __VHASH__ = 3473922075;
  public ulong mg_id;
  public int mg_fund;
  public int mg_wood;
  public int mg_mine;
  public int mg_jade;
  public int mg_tech_exp;
  public ushort level_up_tech_id;
  public ushort level_up_tech_level;
  public int level_up_tech_exp;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)13, "mg_fund", (byte)13, "mg_wood", (byte)13, "mg_mine", (byte)13, "mg_jade",
    (byte)13, "mg_tech_exp", (byte)12, "level_up_tech_id", (byte)12, "level_up_tech_level",
    (byte)13, "level_up_tech_exp" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// credit is a signed int like CreditValue, so it can carry a negative balance.
/// </summary>
public class DBEventParamsMemberCreditChange : PKit.Struct
{
  public const uint __VHASH__ = 1229210569;
  public ulong mg_id;
  public ulong member_id;
  public int credit;
  public ushort title_level;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "member_id", (byte)13, "credit", (byte)12, "title_level" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Carries a single guild's fund, in the same shape as DBEventParamsTechExpChange and the wood,
/// mine and jade payloads.
/// </summary>
public class DBEventParamsFundChange : PKit.Struct
{
  public const uint __VHASH__ = 1928077816;
  public ulong mg_id;
  public int fund;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)13, "fund" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DBEventParamsTechExpChange : PKit.Struct
{
  public const uint __VHASH__ = 1381011413;
  public ulong mg_id;
  public int tech_exp;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)13, "tech_exp" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DBEventParamsRegularResetDaily : PKit.Struct
{
  public const uint __VHASH__ = 823607594;
  public int credit_delta_percent;  // 百分比
  public static readonly object[] __META__ = new object[] {
    (byte)13, "credit_delta_percent" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// mg_faction_level is a short, matching FactionLevel in the base row, so it can be negative.
/// </summary>
public class DBEventParamsFactionLevelChange : PKit.Struct
{
  public const uint __VHASH__ = 3197863298;
  public ulong mg_id;
  public short mg_faction_level;
  public int mg_fund;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)11, "mg_faction_level", (byte)13, "mg_fund" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Uses the same two guild ids as DBEventParamsAnswerFriendApplication, but flags is_cancel where
/// that payload flags is_agree.
/// </summary>
public class DBEventParamsFriendApplication : PKit.Struct
{
  public const uint __VHASH__ = 3020196003;
  public ulong mg_id;
  public ulong tar_mg_id;
  public bool is_cancel;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "tar_mg_id", (byte)1, "is_cancel" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Among the guild-relation payloads, only this one and DBEventParamsDelFriend carry mg_fund.
/// </summary>
public class DBEventParamsSetEnemy : PKit.Struct
{
  public const uint __VHASH__ = 3511683004;
  public ulong mg_id;
  public ulong tar_mg_id;
  public int mg_fund;
  public bool is_cancel;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "tar_mg_id", (byte)13, "mg_fund", (byte)1, "is_cancel" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DBEventParamsDelFriend : PKit.Struct
{
  public const uint __VHASH__ = 996138946;
  public ulong mg_id;
  public ulong tar_mg_id;
  public int mg_fund;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "tar_mg_id", (byte)13, "mg_fund" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DBEventParamsAnswerFriendApplication : PKit.Struct
{
  public const uint __VHASH__ = 1231528274;
  public ulong mg_id;
  public ulong tar_mg_id;
  public bool is_agree;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)16, "tar_mg_id", (byte)1, "is_agree" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Has fields and a __META__ layout identical to DBEventParamsBuyGuard. Only the class and hash
/// differ, so the class alone tells the two events apart.
/// </summary>
public class DBEventParamsBuyManor : PKit.Struct
{
  public const uint __VHASH__ = 3332516397;
  public MediumGuildDef.MGManorData mg_manor_data;
  public int mg_fund;
  public static readonly object[] __META__ = new object[] {
    (byte)102, "mg_manor_data", typeof(MediumGuildDef.MGManorData), (byte)13, "mg_fund" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DBEventParamsBuyGuard : PKit.Struct
{
  public const uint __VHASH__ = 3848868547;
  public MediumGuildDef.MGManorData mg_manor_data;
  public int mg_fund;
  public static readonly object[] __META__ = new object[] {
    (byte)102, "mg_manor_data", typeof(MediumGuildDef.MGManorData), (byte)13, "mg_fund" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Carries the same manor record as the buy payloads, but without a fund value.
/// </summary>
public class DBEventParamsManorNpcData : PKit.Struct
{
  public const uint __VHASH__ = 3715380587;
  public MediumGuildDef.MGManorData mg_manor_data;
  public static readonly object[] __META__ = new object[] {
    (byte)102, "mg_manor_data", typeof(MediumGuildDef.MGManorData) };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Describes two guilds at once: the owner through mg_id and mg_fund, and the killer through
/// killer_mg_id and killer_mg_fund. It also carries one technology's id, level and experience.
/// </summary>
public class DBEventParamsManorBeastDead : PKit.Struct
{
  public const uint __VHASH__ = 1278848901;
  public ulong mg_id;
  public int mg_fund;
  // 击杀者 帮会id 和 捐献度
  public ulong killer_mg_id;
  public int killer_mg_fund;
  // 科技随机掉级
  public ushort tech_down_id;
  public ushort tech_down_level;
  public int tech_down_exp;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)13, "mg_fund", (byte)16, "killer_mg_id", (byte)13, "killer_mg_fund",
    (byte)12, "tech_down_id", (byte)12, "tech_down_level", (byte)13, "tech_down_exp" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Pairs a guild id with a nested MediumGuildDef.MediumGuildActivityData, listed in __META__ in the
/// three-slot nested form.
/// </summary>
public class MGActivityData : PKit.Struct
{
  public const uint __VHASH__ = 3599200514;
  public ulong mg_id;
  public MediumGuildDef.MediumGuildActivityData data;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)102, "data", typeof(MediumGuildDef.MediumGuildActivityData) };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

/// <summary>
/// Wood, mine and jade each get a separate single-value payload in the DBEventParamsFundChange
/// shape. DBEventParamsLevelUpTech is the only payload here that carries all four resources at
/// once.
/// </summary>
public class DBEventParamsWoodChange : PKit.Struct
{
  public const uint __VHASH__ = 4191594641;
  public ulong mg_id;
  public int wood;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)13, "wood" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DBEventParamsMineChange : PKit.Struct
{
  public const uint __VHASH__ = 1787311790;
  public ulong mg_id;
  public int mine;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)13, "mine" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DBEventParamsJadeChange : PKit.Struct
{
  public const uint __VHASH__ = 3316392567;
  public ulong mg_id;
  public int jade;
  public static readonly object[] __META__ = new object[] {
    (byte)16, "mg_id", (byte)13, "jade" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};
} /* MediumGuildServerDef */

}
