/*
 * Declares the serializable medium-guild domain records: a static per-domain template, the owner
 * profile of a domain, a fuller detail record that wraps that profile, and a per-role war tally.
 * Each type derives from PKit.Struct and overrides versionHash() to return its own constant hash.
 * It also overrides metaData() to return a static array that pairs a tag byte with each field name
 * in declaration order. DomainDetailData nests DomainProfileData, and its array entry gives that
 * type after the field name.
 */
using System;
using UnityEngine;
using string_ = System.String;

namespace TELNERIO.Common {
namespace MediumGuildDef {
/// <summary>
/// The Occupy* and Daily* fields come in matching sets of Fund, Wood, Mine and Jade, with DailyGift
/// as one extra daily field. All of them are ushort, so no amount can exceed 65535.
/// </summary>
public class MediumGuildDomainTemplate : PKit.Struct
{
  public const uint __VHASH__ = 4182977173;
  public ushort DomainID;
  public string DomainName;
  public string DomainArea;
  public ushort Level;
  public ushort MapID;
  public ushort OccupyFund;
  public ushort OccupyWood;
  public ushort OccupyMine;
  public ushort OccupyJade;
  public ushort DailyGift;
  public ushort DailyFund;
  public ushort DailyWood;
  public ushort DailyMine;
  public ushort DailyJade;
  public uint ReqCombatValue;
  public string BaseIcon;
  public string JusticeIcon;
  public string EvilIcon;
  public ushort DomainGroup;
  public ushort GroupWarMax;
  public uint DomainWarWinnerCD;
  public uint DomainWarLoserCD;
  public uint DomainWarPreTime;
  public int DomainWarCost;
  public ushort DomainWarVictoryLeaderMail;
  public ushort DomainWarVictoryDeputyLeaderMail;
  /// <summary>
  /// Built once per type and shared by every instance. metaData() hands back this same array
  /// reference, so writing into its elements changes what every caller sees.
  /// </summary>
  public static readonly object[] __META__ = new object[] {
    (byte)12, "DomainID", (byte)31, "DomainName", (byte)31, "DomainArea",
    (byte)12, "Level", (byte)12, "MapID",
    (byte)12, "OccupyFund", (byte)12, "OccupyWood", (byte)12, "OccupyMine", (byte)12, "OccupyJade",
    (byte)12, "DailyGift", (byte)12, "DailyFund", (byte)12, "DailyWood", (byte)12, "DailyMine", (byte)12, "DailyJade",
    (byte)14, "ReqCombatValue", (byte)31, "BaseIcon", (byte)31, "JusticeIcon", (byte)31, "EvilIcon",
    (byte)12, "DomainGroup", (byte)12, "GroupWarMax",
    (byte)14, "DomainWarWinnerCD", (byte)14, "DomainWarLoserCD", (byte)14, "DomainWarPreTime",
    (byte)13, "DomainWarCost", (byte)12, "DomainWarVictoryLeaderMail", (byte)12, "DomainWarVictoryDeputyLeaderMail" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DomainProfileData : PKit.Struct
{
  public const uint __VHASH__ = 1074627993;
  public ushort domain_id;
  public ulong mg_id;
  public string mg_name;
  /// <summary>
  /// Signed, unlike the unsigned domain and guild fields around it, so it can hold negative values.
  /// </summary>
  public short mg_faction_level;
  public ushort war_status;
  public uint protect_expire_time;
  public bool is_real_occupied;
  public static readonly object[] __META__ = new object[] {
    (byte)12, "domain_id", (byte)16, "mg_id", (byte)31, "mg_name", (byte)11, "mg_faction_level",
    (byte)12, "war_status", (byte)14, "protect_expire_time", (byte)1, "is_real_occupied" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class DomainDetailData : PKit.Struct
{
  public const uint __VHASH__ = 3500828570;
  /// <summary>
  /// This nested record takes three slots in __META__ (a tag, the name and
  /// typeof(DomainProfileData)) where plain fields take two.
  /// </summary>
  public DomainProfileData profile;
  public string mg_leader_name;
  public ulong attack_mg_id;
  public string attack_mg_name;
  public uint attack_mg_combat_val;
  public int bid_mg_fund;
  public uint ready_expire_time;
  public static readonly object[] __META__ = new object[] {
    (byte)102, "profile", typeof(DomainProfileData), (byte)31, "mg_leader_name",
    (byte)16, "attack_mg_id", (byte)31, "attack_mg_name", (byte)14, "attack_mg_combat_val",
    (byte)13, "bid_mg_fund", (byte)14, "ready_expire_time" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};

public class MGWarRoleData : PKit.Struct
{
  public const uint __VHASH__ = 4257931497;
  public ushort domain_id;
  public int score;
  public int kill;
  public static readonly object[] __META__ = new object[] {
    (byte)12, "domain_id", (byte)13, "score", (byte)13, "kill" };
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
};
} /* MediumGuildDef */

}
