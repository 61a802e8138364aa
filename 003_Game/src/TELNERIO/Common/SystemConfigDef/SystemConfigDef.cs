using PKit;

namespace TELNERIO.Common.SystemConfigDef
{
public class _
{
		public const uint MAX_HOTKEY_COUNT = 128;
		/// <summary>
		/// A reserved event id, 9999, kept apart from ordinary hotkey events.
		/// </summary>
		public const ushort MOUSE_SWAP_EVENT = 9999;
		/// <summary>
		/// A bit flag held in a ulong config mask.
		/// </summary>
		public const ulong CONFIG_SLOT_LOCK = 0x00000001;
};

/// <summary>
/// event0 is named so, and not "event", because event is a C# keyword.
/// </summary>
public class HotKeyInfo : Struct
{

    public new const uint __VHASH__ = 308645371u;

    public ushort event0;
    public ushort value;

    public HotKeyInfo() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "event0",
        (byte)12, "value",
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

public class CommonConfig : Struct
{

    public new const uint __VHASH__ = 3750088667u;

    public ushort MiniMapZoom;

    public CommonConfig() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "MiniMapZoom",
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
