using PKit;

namespace TELNERIO.Common.ShortcutDef
{

public class _
{
		/// <summary>
		/// 4 groups times SLOT_COUNT_PER_GROUP (16) gives SHORTCUT_MAX_SLOT_COUNT (64), so all
		/// three must change together.
		/// </summary>
		public const uint SHORTCUT_GOURP_COUNT = 4;
		public const uint SHORTCUT_MAX_SLOT_COUNT = 64;
		public const uint SLOT_COUNT_PER_GROUP = 16;
};

public class GroupParam
{
		/// <summary>
		/// Bit flags combined into GroupInfo.param, e.g. visible and fixed gives 0x3; IS_DRAG sits
		/// in the top bit of the 16-bit field.
		/// </summary>
		public const int IS_FIXED = 0x1;
		public const int IS_VISIBLE = 0x2;
		public const int IS_BKGD = 0x4;
		public const int IS_DRAG = 0x8000;
};

public class SlotType
{
		public const int INVALID = 0;
		public const int ITEM = 1;
		public const int SKILL = 2;
		public const int MENU = 3;
		public const int ITEM_INST = 4;
};

public class GroupInfo : Struct
{

    public new const uint __VHASH__ = 4266794918u;

    public ushort group_idx;
    /// <summary>
    /// Signed, so a group may be placed at a negative screen offset.
    /// </summary>
    public short posx;
    public short posy;
    public ushort visible_count;
    public ushort row_count;
    public ushort param;

    public GroupInfo() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "group_idx",
        (byte)11, "posx",
        (byte)11, "posy",
        (byte)12, "visible_count",
        (byte)12, "row_count",
        (byte)12, "param",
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

public class SlotInfo : Struct
{

    public new const uint __VHASH__ = 1539063834u;

    public ushort slot_idx;
    public ushort slot_type;
    /// <summary>
    /// A 64-bit id, so it can hold either a template id or an item instance id, as slot_type
    /// decides.
    /// </summary>
    public ulong obj_id;

    public SlotInfo() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "slot_idx",
        (byte)12, "slot_type",
        (byte)16, "obj_id",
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
