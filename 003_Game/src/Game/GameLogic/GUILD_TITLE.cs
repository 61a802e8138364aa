using TELNERIO.Common.MediumGuildDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Guild title levels.
    /// </summary>
    public enum GUILD_TITLE
    {
        MEMBER = MGTitleLevelType.NOBODY,
        LEADER = MGTitleLevelType.LEADER,
    }
}
