/*
 * Defines the martial-art module's messages and five tables of int result codes. Messages take IDs
 * 7100 to 7110, starting with the field-less AutoTransferStart. Each message pairs its ID with a
 * version hash and a metadata array of type tags and field names in declaration order. Several
 * messages carry a nested SpellInst or SkillInst, tagged 102, next to a ushort result.
 * NotifyMartialArtInit combines int and ushort scalars with two struct lists and a ushort list.
 */
using System.Collections.Generic;
using PKit;

using TELNERIO.Common.SpellInstDef;
using TELNERIO.Common.SkillInstDef;
namespace TELNERIO.Proto {
  namespace SS2C_MartialArt {
/// <summary>
/// UNKNOWN sits at 0, so an unset value reads as UNKNOWN. The values run 0 to 11.
/// </summary>
public class SpellResult {
	public const int UNKNOWN = 0;
	public const int SUCCESS = 1;
	public const int PLAYER_LEVEL_LIMITED = 2;
	public const int LOW_LEVEL = 3;
	public const int REQUIRE_SPELL_LEVEL = 4;
	public const int MAX_EF_LIMITED = 5;
	public const int MAX_SPELL_LEVEL_LIMIT = 6;
	public const int MAX_SPELL_COUNT_LIMIT = 7;
	public const int EXP_LIMITED = 8;
	public const int MONEY_LIMITED = 9;
	public const int SMONEY_LIMITED = 10;
	public const int CD = 11;
	public SpellResult(		  ) {
	}
}
/// <summary>
/// Codes in different tables do not line up. CD is 13 here but 11 in SpellResult, and LOW_LEVEL is
/// 6 here but 3 there, so a code must be read against the right table.
/// </summary>
public class SkillReuslt {
	public const int UNKNOWN = 0;
	public const int SUCCESS = 1;
	public const int LEARNED = 2;
	public const int REQ_SPELL_LIMITED = 3;
	public const int REQ_SPELL_LV_LIMITED = 4;
	public const int REQUIRE_SKILL_LIMITED = 5;
	public const int LOW_LEVEL = 6;
	public const int LIMIT_ROLE_LEVEL = 7;
	public const int NOT_HUNKER = 8;
	public const int SPELL_NOT_MAX_LEVEL = 9;
	public const int CONSUME_MONEY_LIMIT = 10;
	public const int CONSUME_SPELL_PUBLIC_EXP_LIMIT = 11;
	public const int UNDERSTAND_FAILED = 12;
	public const int CD = 13;
	public const int NO_RIGHT = 14;
	public const int UNDERSTAND_ITEM_LIMIT = 15;
	public SkillReuslt(		  ) {
	}
}
/// <summary>
/// 0 is UNKNOWN and 1 is SUCCESS, matching the first two entries of the other tables in this file.
/// </summary>
public class ClearCDResult {
	public const int UNKNOWN = 0;
	public const int SUCCESS = 1;
	public const int SMONEY_LIMIT = 2;
	public const int NOT_IN_CD = 3;
	public ClearCDResult(		  ) {
	}
}
/// <summary>
/// 0 is INVALID, and the two failure cases take 2 and 3.
/// </summary>
public class ThinkSelfCreateSkillResult {
	public const int INVALID = 0;
	public const int SUCCESS = 1;
	public const int EMPTY_THINK_SKILL = 2;
	public const int FAILED_FOR_CONSUME = 3;
	public ThinkSelfCreateSkillResult(		  ) {
	}
}
/// <summary>
/// 0 is INVALID, and five failure cases follow SUCCESS, numbered 2 to 6.
/// </summary>
public class ResearchSelfCreateSkillResult {
	public const int INVALID = 0;
	public const int SUCCESS = 1;
	public const int FAILED_SKILL_NOT_LEARN = 2;
	public const int FAILED_SKILL_TYPE = 3;
	public const int FAILED_SKILL_LEARNED = 4;
	public const int FAILED_FOR_CONSUME = 5;
	public const int FAILED_DAILY_COUNT = 6;
	public ResearchSelfCreateSkillResult(		  ) {
	}
}
/// <summary>
/// Opens this file's ID range at 7100 and shares its hash 2589779283 with every AutoTransferStart
/// in these files.
/// </summary>
public class AutoTransferStart : PKit.Message {
	public const ushort __MSGID__ = 7100;
	public const uint __VHASH__ = 2589779283;
	public AutoTransferStart(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  };

	public override ushort messageID() {
		return 7100;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyMartialArtInit : PKit.Message {
	public const ushort __MSGID__ = 7101;
	public const uint __VHASH__ = 1571139645;
	public int public_spell_exp;
	public int martialart_cd;
	public ushort EF_max_percent;
	public ushort to_research_self_create_skill;
	public bool is_research_self_create_skill;
	public List<SpellInst> spells;
	public List<SkillInst> skills;
	public List<ushort> skill_leaves;
	public NotifyMartialArtInit(		  ) {
	}
    /// <summary>
    /// The two ints are tagged 13, the two ushorts 12 and the bool 1. Then come two struct lists
    /// (111, 102, name, typeof) and a ushort list (111, 12, name) with no typeof.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)13, "public_spell_exp", (byte)13, "martialart_cd", (byte)12, "EF_max_percent", (byte)12, "to_research_self_create_skill", (byte)1, "is_research_self_create_skill", (byte)111, (byte)102, "spells",typeof(SpellInst), (byte)111, (byte)102, "skills",typeof(SkillInst), (byte)111, (byte)12, "skill_leaves" };

	public override ushort messageID() {
		return 7101;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifySpellLearn : PKit.Message {
	public const ushort __MSGID__ = 7102;
	public const uint __VHASH__ = 3285986532;
	public SpellInst inst;
	/// <summary>
	/// Result tables hold int constants, so a value needs a ushort cast to be stored here. For
	/// example, (ushort)SpellResult.SUCCESS is 1.
	/// </summary>
	public ushort result;
	public NotifySpellLearn(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)102, "inst",typeof(SpellInst), (byte)12, "result" };

	public override ushort messageID() {
		return 7102;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
/// <summary>
/// Same layout as NotifySpellLearn, a SpellInst then a ushort result, but with its own ID and hash.
/// </summary>
public class NotifySpellLevelUp : PKit.Message {
	public const ushort __MSGID__ = 7103;
	public const uint __VHASH__ = 3242981784;
	public SpellInst inst;
	public ushort result;
	public NotifySpellLevelUp(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)102, "inst",typeof(SpellInst), (byte)12, "result" };

	public override ushort messageID() {
		return 7103;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifySpellExp : PKit.Message {
	public const ushort __MSGID__ = 7104;
	public const uint __VHASH__ = 103736029;
	public int public_exp;
	public NotifySpellExp(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)13, "public_exp" };

	public override ushort messageID() {
		return 7104;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifySkillLearn : PKit.Message {
	public const ushort __MSGID__ = 7105;
	public const uint __VHASH__ = 748365330;
	public SkillInst inst;
	public ushort result;
	public NotifySkillLearn(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)102, "inst",typeof(SkillInst), (byte)12, "result" };

	public override ushort messageID() {
		return 7105;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
/// <summary>
/// One ushort field, tagged 12.
/// </summary>
public class NotifySkillForget : PKit.Message {
	public const ushort __MSGID__ = 7106;
	public const uint __VHASH__ = 2681989427;
	public ushort skill_id;
	public NotifySkillForget(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)12, "skill_id" };

	public override ushort messageID() {
		return 7106;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyCraftBranchExp : PKit.Message {
	public const ushort __MSGID__ = 7107;
	public const uint __VHASH__ = 1590210416;
	public ushort spell_id;
	public int exp;
	public NotifyCraftBranchExp(		  ) {
	}
    /// <summary>
    /// A ushort tagged 12 followed by an int tagged 13.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)12, "spell_id", (byte)13, "exp" };

	public override ushort messageID() {
		return 7107;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
/// <summary>
/// Carries the same int martialart_cd as NotifyMartialArtInit, with the same tag 13.
/// </summary>
public class NotifyMartialArtCD : PKit.Message {
	public const ushort __MSGID__ = 7108;
	public const uint __VHASH__ = 3857358005;
	public int martialart_cd;
	public NotifyMartialArtCD(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)13, "martialart_cd" };

	public override ushort messageID() {
		return 7108;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class ReplyClearMartialArtCD : PKit.Message {
	public const ushort __MSGID__ = 7109;
	public const uint __VHASH__ = 1209390291;
	public ushort result;
	public ReplyClearMartialArtCD(		  ) {
	}
    /// <summary>
    /// The single ushort result is tagged 12. Values from ClearCDResult need a cast to fit it.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)12, "result" };

	public override ushort messageID() {
		return 7109;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
/// <summary>
/// Carries the same ushort EF_max_percent field as NotifyMartialArtInit, tagged 12.
/// </summary>
public class NotifyPercentEFMaxChange : PKit.Message {
	public const ushort __MSGID__ = 7110;
	public const uint __VHASH__ = 255193637;
	public ushort EF_max_percent;
	public NotifyPercentEFMaxChange(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)12, "EF_max_percent" };

	public override ushort messageID() {
		return 7110;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
  }
}
