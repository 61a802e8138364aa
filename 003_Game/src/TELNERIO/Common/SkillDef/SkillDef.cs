using PKit;

namespace TELNERIO.Common.SkillDef
{
public class HitType
{
		public const int INVALID = 0;
		public const int MELEE = 1;
		public const int MAGIC = 2;
		public const int COMMON = 3;
};

public class EffectRangeType
{
		/// <summary>
		/// The sector variants are named after their arc in degrees.
		/// </summary>
		public const int CIRCLE = 1;
		public const int SECTOR120 = 2;
		public const int SECTOR180 = 3;
		public const int RECT_ROTARY = 4;
};

public class SkillCatalogue
{
		public const int INVALID = 0;
		public const int NORMAL = 1;
		public const int HUNKER = 2; 	    // 防御
		public const int PRANA  = 3;  	    // 吐纳
		public const int RIDE   = 4;     	// 骑术
		public const int THINK  = 5;    	// 研读
		public const int CRAFT  = 6;    	// 制作
		public const int COPY   = 7; 	    // 技能抄袭
		public const int MANUFACTURE = 8; 	// 生产技能
		public const int PRODUCT = 9;		// 生产制作
		public const int PLANT = 10;		// 采集/种植
		public const int COLLECT = 11;		// 普通采集
		public const int CAPTURE = 12;		// 抓宠技能
		public const int PET = 13;			// 宠物技能
		public const int NOT_COMBAT = 14;		// 生活技能
		public const int MODEL = 15;
};

public class SkillType
{
		// 普通技能，不可修炼
		public const int NORMAL = 1;
		// 主动技能，可修炼
		public const int ACTIVE = 2;
		// 被动技能，可修炼
		public const int PASSIVE = 3;
		// 特殊技能
		public const int SPECAIL = 4;
		// 职业特殊技能
		public const int SPECIAL_JOB = 5;
};

// consumetype
public class SkillConsumeType
{
		public const int MP  = 1;
		public const int POWER = 2;
		public const int HP = 3;
		public const int MP_MAX_PERCENT = 4;
		public const int POWER_MAX_PERCENT = 5;
		public const int HP_MAX_PERCENT = 6;
		public const int THEW = 7;
		/// <summary>
		/// COUNT is one past THEW and serves as the size of the range of consume types.
		/// </summary>
		public const int COUNT = 8;
};

// ispubliccd
public class PublicCDType
{
		public const int INVALID = 0;
		/// <summary>
		/// Also names the ushort SkillTemplate.IsPublicCD, which takes these values.
		/// </summary>
		public const int ACTIVE_AND_EFFECT = 1; // 同时激活公共cd和自身cd
		public const int ONLY_EFFECT = 2;   // 只激活目标公共cd
};

public class UnderstandType
{
		public const int INVALID = 0;
		public const int TRANSMIT = 1;		// 传授
		public const int SPELL_LEVELUP = 2;	// 心法升级
		public const int PLAYER_LEVELUP = 3; // 玩家升级，随升级自动增长
		public const int THINK = 4; // 研读
};

/// <summary>
/// Static skill table row, one per skill and level: NextSkillID links to the next level, and 0
/// presumably ends the chain.
/// </summary>
public class SkillTemplate : Struct
{

    public new const uint __VHASH__ = 1953286878u;

    public ushort SkillTemplateID;
    public string Name;
    public ushort SkillCatalogue;
    public ushort SkillClass;
    public ushort RequiredSpell;
    public ushort SpellSlot;
    public ushort RequiredLevel;
    public ushort RequiredSpellLV;
    /// <summary>
    /// A string, so it can hold more than one required skill, in a format this file does not show.
    /// </summary>
    public string RequiredSkill;
    public ushort UnderstandSpellLevel;
    public uint UnderstandBaseRate;
    public uint RateChangeValue;
    public int UnderstandPublicSpellExp;
    public uint UnderstandCD;
    public ushort SkillLevel;
    public ushort DefaultWeapon;
    public ushort ConsumeType1;
    public int ConsumeValue1;
    public ushort ConsumeType2;
    public int ConsumeValue2;
    public uint ConsumeItem;
    public ushort ConsumeItemCount;
    /// <summary>
    /// Distance, the effect distances, FlySpeed and the rates are floats, code 21 in the metadata.
    /// </summary>
    public float Distance;
    public uint SelfRequireBuffID;
    public uint TargetRequireBuffID;
    public ushort SkillType;
    /// <summary>
    /// The bool is code 1 in the metadata.
    /// </summary>
    public bool IsNegative;
    public uint ScriptID;
    public ushort ChantID;
    public uint CD;
    public ushort CDGroup;
    public uint CDGroupValue;
    public ushort IsPublicCD;
    /// <summary>
    /// OperateTargetType and EffectTargetType hold TargetDef.TargetType values.
    /// </summary>
    public ushort OperateTargetType;
    public ushort EffectTargetType;
    /// <summary>
    /// Holds an EffectRangeType value; EffectDist1 and EffectDist2 give its size, e.g. radius, or
    /// length and width for RECT_ROTARY.
    /// </summary>
    public ushort EffectAreaType;
    public float EffectDist1;
    public float EffectDist2;
    public ushort SkillTargetCount;
    public ushort TetanicTime;
    public ushort CastDelay;
    public float FlySpeed;
    /// <summary>
    /// Holds a HitType value.
    /// </summary>
    public ushort SkillHitType;
    public float SkillHitRate;
    public float SkillCriticalRate;
    public float SkillReducePenetrate;
    public ushort PropertyCoefficient;
    public ushort NextSkillID;
    public string Introduction;
    public string Summary;
    public string Icon;
    public ushort SkillTemplateBase;
    public ushort SkillFighting;
    public uint UnderstandMoney;
    public ushort UnderstandItemID;
    public ushort UnderstandItemCount;

    public SkillTemplate() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "SkillTemplateID",
        (byte)31, "Name",
        (byte)12, "SkillCatalogue",
        (byte)12, "SkillClass",
        (byte)12, "RequiredSpell",
        (byte)12, "SpellSlot",
        (byte)12, "RequiredLevel",
        (byte)12, "RequiredSpellLV",
        (byte)31, "RequiredSkill",
        (byte)12, "UnderstandSpellLevel",
        (byte)14, "UnderstandBaseRate",
        (byte)14, "RateChangeValue",
        (byte)13, "UnderstandPublicSpellExp",
        (byte)14, "UnderstandCD",
        (byte)12, "SkillLevel",
        (byte)12, "DefaultWeapon",
        (byte)12, "ConsumeType1",
        (byte)13, "ConsumeValue1",
        (byte)12, "ConsumeType2",
        (byte)13, "ConsumeValue2",
        (byte)14, "ConsumeItem",
        (byte)12, "ConsumeItemCount",
        (byte)21, "Distance",
        (byte)14, "SelfRequireBuffID",
        (byte)14, "TargetRequireBuffID",
        (byte)12, "SkillType",
        (byte)1, "IsNegative",
        (byte)14, "ScriptID",
        (byte)12, "ChantID",
        (byte)14, "CD",
        (byte)12, "CDGroup",
        (byte)14, "CDGroupValue",
        (byte)12, "IsPublicCD",
        (byte)12, "OperateTargetType",
        (byte)12, "EffectTargetType",
        (byte)12, "EffectAreaType",
        (byte)21, "EffectDist1",
        (byte)21, "EffectDist2",
        (byte)12, "SkillTargetCount",
        (byte)12, "TetanicTime",
        (byte)12, "CastDelay",
        (byte)21, "FlySpeed",
        (byte)12, "SkillHitType",
        (byte)21, "SkillHitRate",
        (byte)21, "SkillCriticalRate",
        (byte)21, "SkillReducePenetrate",
        (byte)12, "PropertyCoefficient",
        (byte)12, "NextSkillID",
        (byte)31, "Introduction",
        (byte)31, "Summary",
        (byte)31, "Icon",
        (byte)12, "SkillTemplateBase",
        (byte)12, "SkillFighting",
        (byte)14, "UnderstandMoney",
        (byte)12, "UnderstandItemID",
        (byte)12, "UnderstandItemCount",
    };

    public override uint versionHash()
    {
        return __VHASH__;
    }

    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Per-job special skill entries; a player may hold at most PLAYER_MAX_SPECIAL_JOB_SKILL_COUNT of
/// them.
/// </summary>
public class SkillSpecialJobTemplate : Struct
{

    public new const uint __VHASH__ = 797742829u;

    public ushort Job;
    public ushort ID;
    public ushort SkillID;
    public ushort LeavesCount;
    public string Picture;

    public SkillSpecialJobTemplate() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "Job",
        (byte)12, "ID",
        (byte)12, "SkillID",
        (byte)12, "LeavesCount",
        (byte)31, "Picture",
    };

    public override uint versionHash()
    {
        return __VHASH__;
    }

    public override object[] metaData()
    {
        return __META__;
    }
}

}
