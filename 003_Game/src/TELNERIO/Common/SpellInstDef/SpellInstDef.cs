using PKit;

namespace TELNERIO.Common.SpellInstDef
{

public class _
{
		/// <summary>
		/// The most spells a player can hold.
		/// </summary>
		public const uint PLAYER_MAX_SPELL_COUNT = 64;
};

public class SpellInst : Struct
{

    public new const uint __VHASH__ = 2537952968u;

    public ushort id;
    public ushort level;
    /// <summary>
    /// Signed int; it is compared with SpellLevelUp.SpellUpperExp.
    /// </summary>
    public int exp;

    public SpellInst() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "id",
        (byte)12, "level",
        (byte)13, "exp",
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
