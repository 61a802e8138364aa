using PKit;

namespace TELNERIO.Common.SpellLevelUpDef
{

/// <summary>
/// One row per spell and level. SpellTemplateID is a uint here, but a ushort in SpellTemplate.
/// </summary>
public class SpellLevelUp : Struct
{

    public new const uint __VHASH__ = 3999036166u;

    public uint SpellTemplateID;
    public ushort SpellLevel;
    public uint UnderstandBaseRate;
    public uint RateChangeValue;
    /// <summary>
    /// Experience needed to go past this level; it is matched against SpellInst.exp.
    /// </summary>
    public int SpellUpperExp;
    public int SpellRequiredMoney;
    public ushort LearnRequiredRoleLevel;
    public ushort LearnRequiredSpellLevel;
    public int LearnRequiredEFMax;
    public int ThinkRequiredEF;
    public int ThinkRequiredMoney;
    public int ThinkRequiredSMoney;
    public int EFValue;
    public uint SpellLevelUpCD;

    public SpellLevelUp() {}

    public static readonly object[] __META__ = new object[] {
        (byte)14, "SpellTemplateID",
        (byte)12, "SpellLevel",
        (byte)14, "UnderstandBaseRate",
        (byte)14, "RateChangeValue",
        (byte)13, "SpellUpperExp",
        (byte)13, "SpellRequiredMoney",
        (byte)12, "LearnRequiredRoleLevel",
        (byte)12, "LearnRequiredSpellLevel",
        (byte)13, "LearnRequiredEFMax",
        (byte)13, "ThinkRequiredEF",
        (byte)13, "ThinkRequiredMoney",
        (byte)13, "ThinkRequiredSMoney",
        (byte)13, "EFValue",
        (byte)14, "SpellLevelUpCD",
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
