using PKit;

namespace TELNERIO.Common.SpellDef
{
public class SpellType
{
		public const int INVALID = 0;
		/// <summary>
		/// COMMON and INVALID are both 0, so a 0 cannot tell the two apart.
		/// </summary>
		public const int COMMON = 0;
		public const int WEAPON = 1;
		public const int UNARMED = 2;
		public const int MAGICMARTIALART = 3;
		public const int MELEEMARTIALART = 4;
		public const int SPECIAL_JOB = 5;
		public const int SELF_CREATE = 6;
		/// <summary>
		/// The craft types start at 50 and NPC at 100, leaving gaps in the numbering.
		/// </summary>
		public const int CRAFT_BLACKSMITH = 50;
		public const int CRAFT_CORDWAINER = 51;
		public const int CRAFT_CARPENTER = 52;
		public const int CRAFT_TAILOR = 53;
		public const int NPC = 100;
};

public class SpellQuality
{
		public const int INVALID = 0;
		public const int GRAY = 1;
		public const int WHITE = 2;
		public const int GREEN = 3;
		public const int BLUE = 4;
		public const int PURPLE = 5;
		public const int ORIANGE = 6;
		public const int RED = 7;
		/// <summary>
		/// COUNT is 8, one past RED, and serves as the size of a table indexed by quality.
		/// </summary>
		public const int COUNT = 8;
};

/// <summary>
/// Static spell table row; the levels up to MaxLevel come from SpellLevelUp rows.
/// </summary>
public class SpellTemplate : Struct
{

    public new const uint __VHASH__ = 91656857u;

    public ushort SpellTemplateID;
    public string Name;
    public ushort Quality;
    public ushort SpellType;
    public ushort SpellSlot;
    public uint AssociateActivate;
    public ushort UnderstandRoleLevel;
    public uint UnderstandBaseRate;
    public uint RateChangeValue;
    public string Summary;
    public string Desc;
    public string ICON;
    public ushort MaxLevel;
    public ushort SpellJob;

    public SpellTemplate() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "SpellTemplateID",
        (byte)31, "Name",
        (byte)12, "Quality",
        (byte)12, "SpellType",
        (byte)12, "SpellSlot",
        (byte)14, "AssociateActivate",
        (byte)12, "UnderstandRoleLevel",
        (byte)14, "UnderstandBaseRate",
        (byte)14, "RateChangeValue",
        (byte)31, "Summary",
        (byte)31, "Desc",
        (byte)31, "ICON",
        (byte)12, "MaxLevel",
        (byte)12, "SpellJob",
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
