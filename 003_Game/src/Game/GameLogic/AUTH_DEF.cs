using TELNERIO.Common.MediumGuildDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Guild authority bits of a title.
    /// </summary>
    public enum AUTH_DEF
    {
        NORMAL = MediumGuildAuthorityValue.MGAV_NONE,
        LEADER = MediumGuildAuthorityValue.MGAV_ALL,
    }
}
