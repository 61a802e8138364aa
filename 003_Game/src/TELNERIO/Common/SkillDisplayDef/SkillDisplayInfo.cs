using PKit;

namespace TELNERIO.Common.SkillDisplayDef
{

/// <summary>
/// Presentation data for a skill, joined to SkillTemplate through SkillTemplateID.
/// </summary>
public class SkillDisplayInfo : Struct
{

    public new const uint __VHASH__ = 822368915u;

    public ushort SkillTemplateID;
    /// <summary>
    /// The action ids are signed ints, tagged 13 in the metadata.
    /// </summary>
    public int ChantAct;
    public int CastAct;
    public string ChantFX;
    public string CastFX;
    public string TargetFX;
    public string FlyFX;
    public string HitFX;
    public string FlyFXShootPoint;
    public string FlyFXHitPoint;
    /// <summary>
    /// The small flags are shorts, tagged 11 in the metadata, not bools.
    /// </summary>
    public short ChantWeapon;
    public short ActHideWeapon;
    public short BloodFX;
    public short BeatOut;

    public SkillDisplayInfo() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "SkillTemplateID",
        (byte)13, "ChantAct",
        (byte)13, "CastAct",
        (byte)31, "ChantFX",
        (byte)31, "CastFX",
        (byte)31, "TargetFX",
        (byte)31, "FlyFX",
        (byte)31, "HitFX",
        (byte)31, "FlyFXShootPoint",
        (byte)31, "FlyFXHitPoint",
        (byte)11, "ChantWeapon",
        (byte)11, "ActHideWeapon",
        (byte)11, "BloodFX",
        (byte)11, "BeatOut",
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
