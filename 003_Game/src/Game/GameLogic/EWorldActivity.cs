using TELNERIO.Common.WorldActivityDef;

namespace Game.GameLogic
{
    /// <summary>
    /// World activity types the client reacts to, as the server's WorldActivityType codes. The
    /// last ones have no server type; they take codes past WorldActivityType.MAX, which no time
    /// entry carries.
    /// </summary>
    public enum EWorldActivity
    {
        DevilDef = WorldActivityType.EVIL_FIGHT,
        GuildInvade = WorldActivityType.INVASION,
        GuildActivity = WorldActivityType.MG_ACTIVITY,
        ManorWar = WorldActivityType.OPEN_GUILD_FIGHT,
        GuildDomainReady = WorldActivityType.GIVE_UP_DOMAIN,
        GuildDomainFight = WorldActivityType.DECLARE_DOMAIN_FIGHT,
        GuildDomainWar = WorldActivityType.OPEN_DOMAIN_FIGHT,
        EKQ = WorldActivityType.EXAM, // 科举
        Moon = WorldActivityType.MAX,
        DevilBirthdayDef,
        Grasslands,
        DreamTD,
        Chess,
        Mining,
        WaBao,
    }
}
