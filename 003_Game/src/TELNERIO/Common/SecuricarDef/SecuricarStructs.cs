using PKit;

namespace TELNERIO.Common.SecuricarDef
{

/// <summary>
/// Serialized record: __META__ lists each field as a type code and its name, and the order must
/// match the wire layout of the peer, so reordering, adding or retyping a field also requires a new
/// __VHASH__.
/// </summary>
public class SecuricarTemplate : Struct
{

    /// <summary>
    /// Version hash compared across client and server; it must change whenever __META__ changes, or
    /// mismatched layouts would be read silently.
    /// </summary>
    public new const uint __VHASH__ = 3467175562u;

    public ushort StartMapID;
    public ushort TargetMapID;
    public ushort StartNPCID;
    public ushort TargetNPCID;
    public ushort RequireLevel;
    public uint TimeLimit;
    public uint ReliveLocationID;
    public uint Reward1;
    public uint Reward2;
    public uint Reward3;
    public uint Reward4;
    public uint Reward5;
    /// <summary>
    /// Signed, unlike the other amounts here, and tagged 13 in the metadata, where unsigned 32-bit
    /// fields are tagged 14.
    /// </summary>
    public int FlyConsumeSmoney;
    public uint FlyLocationID;
    public ushort TrackID;
    public string TargetMapName;

    public SecuricarTemplate() {}

    /// <summary>
    /// Type codes as used in these files: 1 bool, 11 short, 12 ushort, 13 int, 14 uint, 16 ulong,
    /// 21 float, 31 string.
    /// </summary>
    public static readonly object[] __META__ = new object[] {
        (byte)12, "StartMapID",
        (byte)12, "TargetMapID",
        (byte)12, "StartNPCID",
        (byte)12, "TargetNPCID",
        (byte)12, "RequireLevel",
        (byte)14, "TimeLimit",
        (byte)14, "ReliveLocationID",
        (byte)14, "Reward1",
        (byte)14, "Reward2",
        (byte)14, "Reward3",
        (byte)14, "Reward4",
        (byte)14, "Reward5",
        (byte)13, "FlyConsumeSmoney",
        (byte)14, "FlyLocationID",
        (byte)12, "TrackID",
        (byte)31, "TargetMapName",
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
/// Per-run escort state, kept apart from the static SecuricarTemplate table.
/// </summary>
public class SecuricarInstData : Struct
{

    public new const uint __VHASH__ = 4159747681u;

    public ushort securicar_level;
    public ushort track_id;
    public uint expire_time;
    public ushort robbed_count;

    public SecuricarInstData() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "securicar_level",
        (byte)12, "track_id",
        (byte)14, "expire_time",
        (byte)12, "robbed_count",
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
