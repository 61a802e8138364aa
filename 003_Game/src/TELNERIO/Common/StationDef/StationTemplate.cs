using PKit;

namespace TELNERIO.Common.StationDef
{

/// <summary>
/// Travel destination offered by an NPC: target map, position and facing.
/// </summary>
public class StationTemplate : Struct
{

    public new const uint __VHASH__ = 2332834486u;

    public ushort NPCID;
    public ushort TargetMapID;
    public float TargetPosX;
    public float TargetPosY;
    public float TargetDirection;
    public uint GainExp;
    /// <summary>
    /// A ushort, so the fee can be at most 65535.
    /// </summary>
    public ushort ReqMoney;
    public string TargetName;

    public StationTemplate() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "NPCID",
        (byte)12, "TargetMapID",
        (byte)21, "TargetPosX",
        (byte)21, "TargetPosY",
        (byte)21, "TargetDirection",
        (byte)14, "GainExp",
        (byte)12, "ReqMoney",
        (byte)31, "TargetName",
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
