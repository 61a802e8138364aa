/*
 * Defines NPC integer code tables and four PKit Structs holding template, combat-stat,
 * map-placement and kill-info records. The code tables are plain classes of int constants rather
 * than enums, so the records store those codes as raw UInt16 numbers. Each Struct pairs a constant
 * version hash with a __META__ table that lists every field in declaration order as an OP code and
 * a name, and the two must change together. Constructors are empty, so string fields start null
 * and numeric fields start at 0.
 */
using System;
using PKit;
namespace TELNERIO.Common.NpcDef {
/// <summary>
/// Loose limits shared across this namespace: a UInt16 maximum name length and a float distance
/// threshold.
/// </summary>
public class _ {
	public const System.UInt16 NPC_NAME_LENGTH_MAX = 10;
	public const float NPC_REWARD_VALID_DIST = 30F;
}	// end of class _

/// NPC社会级别
public class NPCSocialLevel {
	public const int NPCSL_NORMAL = 1;
	public const int NPCSL_ELITER = 2;
	public const int NPCSL_BOSS = 3;
	public const int NPCSL_SPECIAL = 4;
}	// end of class NPCSocialLevel

/// NPC尸体保留时间类
public class NPCTime {
	/// <summary>
	/// Grouped by social level: corpse values rise 60, 120, 300 from normal through elite to boss,
	/// and NO_LOOT is much shorter at 2.
	/// </summary>
	public const int NPC_CORPSE_TIME_NO_LOOT = 2;
	public const int NPC_CORPSE_TIME_NORMAL = 60;
	public const int NPC_CORPSE_TIME_ELITERL = 120;
	public const int NPC_CORPSE_TIME_BOSS = 300;
	/// <summary>
	/// Pickup-protect values for elite (120) and boss (300) equal their corpse values, while normal
	/// is 15 against a corpse value of 60.
	/// </summary>
	public const int NPC_PICKUP_PROTECT_TIME_NORMAL = 15;
	public const int NPC_PICKUP_PROTECT_TIME_ELITERL = 120;
	public const int NPC_PICKUP_PROTECT_TIME_BOSS = 300;
}	// end of class NPCTime

/// NPC种类
public class NPCSort {
	/// <summary>
	/// Codes run 1 to 9 with no gap and no zero entry, unlike NpcBelongMode and NPCSkillType, which
	/// start at 0.
	/// </summary>
	public const int NPCS_NONBATTLE = 1;
	public const int NPCS_BATTLE = 2;
	public const int NPCS_COLLECT = 3;
	public const int NPCS_STATION = 4;
	public const int NPCS_PET = 5;
	public const int NPCS_MG_BEAST = 6;
	public const int NPCS_MG_GUARD = 7;
	public const int NPCS_ARENA = 8;
	public const int NPCS_LADDER = 9;
}	// end of class NPCSort

/// NPC阵营
public class NPCStandpoint {
	/// <summary>
	/// These are the same three values as FRIENDLY, NEUTRAL and HOSTILE in ObjectCombatRelation,
	/// which also has NONE = 0.
	/// </summary>
	public const int NPCSP_FRIENDLY = 1;
	public const int NPCSP_NEUTRAL = 2;
	public const int NPCSP_HOSTILE = 3;
}	// end of class NPCStandpoint

public class NPCSkillType {
	public const int NPCST_PASSIVE = 0;
	public const int NPCST_ACTIVE = 1;
}	// end of class NPCSkillType

/// <summary>
/// INVALID = 0 is the default of an unset numeric field, so a freshly constructed record reads as
/// INVALID here.
/// </summary>
public class NpcBelongMode {
	public const int INVALID = 0;
	public const int FIRST_ATTACK = 1;
	public const int MAX_DAMAGE = 2;
}	// end of class NpcBelongMode

/// <summary>
/// ObjectLayoutData has UInt16 fields named RefreshType and RefreshMode. Inside that class the
/// simple name finds the field rather than this class, so these constants have to be reached with a
/// namespace-qualified name there.
/// </summary>
public class RefreshType {
	public const int NPC = 1;
	public const int OPMODEL = 2;
}	// end of class RefreshType

public class RefreshMode {
	public const int FIXED = 1;
	public const int RANDOM = 2;
}	// end of class RefreshMode

/// <summary>
/// Several fields hold codes from the tables above (SocialLevel, Sort, Standpoint, RefreshMode) as
/// UInt16. A constant such as NPCSort.NPCS_PET = 5 converts implicitly because it is an in-range
/// constant, but a non-constant int needs a cast.
/// </summary>
public class NpcBaseTemplateData : Struct {
	public const uint __VHASH__ = 4068739318U;
	public UInt16 NPCTemplateID;
	public string Name;
	public string SubName;
	public UInt16 Level;
	public UInt16 SocialLevel;
	public UInt16 Sort;
	public UInt16 Standpoint;
	public bool IsAggressive;
	public UInt16 RebornType;
	/// <summary>
	/// Both are signed 32-bit and written as I32. ObjectLayoutData repeats them along with
	/// RebornType, RebornDist, MoveDist, AlertDist and ChaseDist.
	/// </summary>
	public System.Int32 RebornTime;
	public System.Int32 RebornMaxTime;
	public UInt16 ReqWorldTechnology;
	public UInt16 RefreshMode;
	public float RebornDist;
	public float MoveDist;
	public float AlertDist;
	public float ChaseDist;
	public float ModelDist;
	public float ModelScale;
	public float ShowTime;
	public UInt16 ScriptID;
	public uint CombatID;
	public System.Int32 Move_Speed;
	public bool IsTurnAround;
	public bool IsNPCSelect;
	public UInt16 NormalAttack1;
	public UInt16 NormalAttack2;
	public UInt16 NormalAttack3;
	public UInt16 SkillAttack1;
	public UInt16 SkillAttack2;
	public UInt16 SkillAttack3;
	public UInt16 SkillAttack4;
	public UInt16 SkillAttack5;
	public float AIAttackDistance;
	public UInt16 NPCClique;
	public UInt16 ChangeClique1;
	public UInt16 ChangeCliqueLevelMax1;
	public System.Int32 ChangeCredit1;
	public bool IsChangeShare1;
	public UInt16 ChangeClique2;
	public UInt16 ChangeCliqueLevelMax2;
	public System.Int32 ChangeCredit2;
	public bool IsChangeShare2;
	/// <summary>
	/// NPCFaction is the only signed 16-bit field here and is written as I16, which leaves room for
	/// negative codes such as FactionType's -10 to 10.
	/// </summary>
	public Int16 NPCFaction;
	public int NPCExp;
	public int NPCPetExp;
	public int NPCPublicSpellExp;
	public UInt16 Self_lootID;
	public UInt16 LootTemplateID;
	public UInt16 PetID;
	public string HeadFunctionPicture;
	public UInt16 BelongType;
	public UInt16 ResetType;

	public NpcBaseTemplateData() {
	}
	/// <summary>
	/// Entries follow the field order above exactly; for example, Self_lootID and LootTemplateID
	/// come right after NPCPublicSpellExp, as declared.
	/// </summary>
	public static readonly object[] __META__ = new object[] { (byte)OP.UI16, "NPCTemplateID", (byte)OP.STRING, "Name", (byte)OP.STRING, "SubName", (byte)OP.UI16, "Level", (byte)OP.UI16, "SocialLevel", (byte)OP.UI16, "Sort", (byte)OP.UI16, "Standpoint", (byte)OP.BOOLEAN, "IsAggressive", (byte)OP.UI16, "RebornType", (byte)OP.I32, "RebornTime", (byte)OP.I32, "RebornMaxTime", (byte)OP.UI16, "ReqWorldTechnology", (byte)OP.UI16, "RefreshMode", (byte)OP.F32, "RebornDist", (byte)OP.F32, "MoveDist", (byte)OP.F32, "AlertDist", (byte)OP.F32, "ChaseDist", (byte)OP.F32, "ModelDist", (byte)OP.F32, "ModelScale", (byte)OP.F32, "ShowTime", (byte)OP.UI16, "ScriptID", (byte)OP.UI32, "CombatID", (byte)OP.I32, "Move_Speed", (byte)OP.BOOLEAN, "IsTurnAround", (byte)OP.BOOLEAN, "IsNPCSelect", (byte)OP.UI16, "NormalAttack1", (byte)OP.UI16, "NormalAttack2", (byte)OP.UI16, "NormalAttack3", (byte)OP.UI16, "SkillAttack1", (byte)OP.UI16, "SkillAttack2", (byte)OP.UI16, "SkillAttack3", (byte)OP.UI16, "SkillAttack4", (byte)OP.UI16, "SkillAttack5", (byte)OP.F32, "AIAttackDistance", (byte)OP.UI16, "NPCClique", (byte)OP.UI16, "ChangeClique1", (byte)OP.UI16, "ChangeCliqueLevelMax1", (byte)OP.I32, "ChangeCredit1", (byte)OP.BOOLEAN, "IsChangeShare1", (byte)OP.UI16, "ChangeClique2", (byte)OP.UI16, "ChangeCliqueLevelMax2", (byte)OP.I32, "ChangeCredit2", (byte)OP.BOOLEAN, "IsChangeShare2", (byte)OP.I16, "NPCFaction", (byte)OP.I32, "NPCExp", (byte)OP.I32, "NPCPetExp", (byte)OP.I32, "NPCPublicSpellExp", (byte)OP.UI16, "Self_lootID", (byte)OP.UI16, "LootTemplateID", (byte)OP.UI16, "PetID", (byte)OP.STRING, "HeadFunctionPicture", (byte)OP.UI16, "BelongType", (byte)OP.UI16, "ResetType" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class NpcBaseTemplateData



/// <summary>
/// hp, mp, power and EF each have a current, a _max and a _regen field, and power also has a float
/// Power_RegenInterval. Level, the six attributes STR to MAG and attack_frequency are Int16; the
/// other numeric fields are Int32.
/// </summary>
public class NpcCombatData : Struct {
	public const uint __VHASH__ = 3868503100U;
	public Int16 Level;
	public Int16 STR;
	public Int16 AGI;
	public Int16 VIT;
	public Int16 SPI;
	public Int16 INT;
	public Int16 MAG;
	public int hp;
	public int hp_max;
	public int hp_regen;
	public int mp;
	public int mp_max;
	public int mp_regen;
	public int power;
	public int power_max;
	public int power_regen;
	public float Power_RegenInterval;
	public System.Int32 EF;
	public System.Int32 EF_max;
	public System.Int32 EF_regen;
	public System.Int32 melee_attack;
	public System.Int32 magic_attack;
	public System.Int32 magic_cure;
	public System.Int32 magic_cure_reduce_rate;
	public System.Int32 melee_armor;
	public System.Int32 magic_armor;
	public System.Int32 melee_attack_hit_value;
	public System.Int32 magic_attack_hit_value;
	public System.Int32 dodge_value;
	public System.Int32 melee_critical_value;
	public System.Int32 magic_critical_value;
	public System.Int32 critical_reduce_value;
	public System.Int32 critical_damage_value;
	public System.Int32 critical_damage_reduce_value;
	public System.Int32 challenge_value;
	public System.Int32 move_speed;
	public System.Int32 chase_speed;
	public Int16 attack_frequency;

	public NpcCombatData() {
	}
	public static readonly object[] __META__ = new object[] { (byte)OP.I16, "Level", (byte)OP.I16, "STR", (byte)OP.I16, "AGI", (byte)OP.I16, "VIT", (byte)OP.I16, "SPI", (byte)OP.I16, "INT", (byte)OP.I16, "MAG", (byte)OP.I32, "hp", (byte)OP.I32, "hp_max", (byte)OP.I32, "hp_regen", (byte)OP.I32, "mp", (byte)OP.I32, "mp_max", (byte)OP.I32, "mp_regen", (byte)OP.I32, "power", (byte)OP.I32, "power_max", (byte)OP.I32, "power_regen", (byte)OP.F32, "Power_RegenInterval", (byte)OP.I32, "EF", (byte)OP.I32, "EF_max", (byte)OP.I32, "EF_regen", (byte)OP.I32, "melee_attack", (byte)OP.I32, "magic_attack", (byte)OP.I32, "magic_cure", (byte)OP.I32, "magic_cure_reduce_rate", (byte)OP.I32, "melee_armor", (byte)OP.I32, "magic_armor", (byte)OP.I32, "melee_attack_hit_value", (byte)OP.I32, "magic_attack_hit_value", (byte)OP.I32, "dodge_value", (byte)OP.I32, "melee_critical_value", (byte)OP.I32, "magic_critical_value", (byte)OP.I32, "critical_reduce_value", (byte)OP.I32, "critical_damage_value", (byte)OP.I32, "critical_damage_reduce_value", (byte)OP.I32, "challenge_value", (byte)OP.I32, "move_speed", (byte)OP.I32, "chase_speed", (byte)OP.I16, "attack_frequency" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class NpcCombatData



/// <summary>
/// A map placement record: three ids, a UInt16 TemplateID as wide as
/// NpcBaseTemplateData.NPCTemplateID, a float position and direction, then refresh and reborn
/// settings.
/// </summary>
public class ObjectLayoutData : Struct {
	public const uint __VHASH__ = 457854161U;
	public UInt16 MapID;
	public uint InstID;
	public uint GroupID;
	public UInt16 TemplateID;
	public float PosX;
	public float PosY;
	public float PosZ;
	public float Direction;
	public bool IsAutoLoaded;
	public UInt16 RefreshType;
	public UInt16 RefreshMode;
	/// <summary>
	/// RefreshCount sits between the refresh codes and the reborn settings and has no counterpart
	/// in NpcBaseTemplateData.
	/// </summary>
	public UInt16 RefreshCount;
	public UInt16 RebornType;
	public System.Int32 RebornTime;
	public System.Int32 RebornMaxTime;
	public float RebornDist;
	public float MoveDist;
	public float AlertDist;
	public float ChaseDist;

	public ObjectLayoutData() {
	}
	public static readonly object[] __META__ = new object[] { (byte)OP.UI16, "MapID", (byte)OP.UI32, "InstID", (byte)OP.UI32, "GroupID", (byte)OP.UI16, "TemplateID", (byte)OP.F32, "PosX", (byte)OP.F32, "PosY", (byte)OP.F32, "PosZ", (byte)OP.F32, "Direction", (byte)OP.BOOLEAN, "IsAutoLoaded", (byte)OP.UI16, "RefreshType", (byte)OP.UI16, "RefreshMode", (byte)OP.UI16, "RefreshCount", (byte)OP.UI16, "RebornType", (byte)OP.I32, "RebornTime", (byte)OP.I32, "RebornMaxTime", (byte)OP.F32, "RebornDist", (byte)OP.F32, "MoveDist", (byte)OP.F32, "AlertDist", (byte)OP.F32, "ChaseDist" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class ObjectLayoutData



/// <summary>
/// A UInt16 NPCTemplateID sits next to three UInt16 point and reward fields, so each of those is
/// capped at 65535.
/// </summary>
public class NpcKillInfoTemplate : Struct {
	public const uint __VHASH__ = 212937007U;
	public UInt16 NPCTemplateID;
	public UInt16 KillInfoID;
	public bool IsLootDisplay;
	public bool IsFactionDamage;
	public UInt16 KillPoint;
	public UInt16 KillReward;
	public UInt16 FinalReward;

	public NpcKillInfoTemplate() {
	}
	public static readonly object[] __META__ = new object[] { (byte)OP.UI16, "NPCTemplateID", (byte)OP.UI16, "KillInfoID", (byte)OP.BOOLEAN, "IsLootDisplay", (byte)OP.BOOLEAN, "IsFactionDamage", (byte)OP.UI16, "KillPoint", (byte)OP.UI16, "KillReward", (byte)OP.UI16, "FinalReward" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class NpcKillInfoTemplate

}	// end of namespace
