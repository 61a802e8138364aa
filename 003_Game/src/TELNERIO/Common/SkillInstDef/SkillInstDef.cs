using PKit;

namespace TELNERIO.Common.SkillInstDef
{

public class _
{
		/// <summary>
		/// Caps on how many skills a player can learn; SkillInst.id is a ushort, so ids must fit in
		/// 16 bits.
		/// </summary>
		public const uint PLAYER_MAX_SKILL_COUNT = 256;
		public const uint PLAYER_MAX_SPECIAL_JOB_SKILL_COUNT = 10;
};

/// <summary>
/// Per-player skill record, holding learned state and understand progress, keyed to SkillTemplate
/// by id.
/// </summary>
public class SkillInst : Struct
{

    public new const uint __VHASH__ = 4084247956u;

    public ushort id;
    public bool is_learned;
    public ushort understand_count;

    public SkillInst() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "id",
        (byte)1, "is_learned",
        (byte)12, "understand_count",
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
