/*
 * Gives guild title and tech code readable names for its system messages, mostly as aliases of
 * SystemInfoID codes.
 */
namespace Game.GameLogic
{
    /// <summary>
    /// System info ids of the guild title and tech messages.
    /// </summary>
    public static class SystemInfoTemplate
    {
        public static class SystemInfo
        {
            public const int NoGuildAuthority = SystemInfoID.GUILD_NO_AUTHORITY;
            public const int GuildTitleCantUpGrant = SystemInfoID.GUILD_TITLE_GRANT_LIMIT;
            public const int GuildTitleCantDownGrant = SystemInfoID.GUILD_TITLE_GRANT_MINEST;
            public const int GuildLeaderGrantWarn = SystemInfoID.GUILD_SET_LEADER_CONFIRM;
            public const int GuildTechIsMaxLevel = SystemInfoID.GUILD_TECH_MAX_LEVEL;
            public const int PreGuildTechInSufficient = SystemInfoID.GUILD_PRE_TECH_LEVEL_NO_ENOUGH;
            public const int GuildTechLevelUpOk = SystemInfoID.GUILD_TECH_UP_LEVEL_SUCCESS;
            public const int GuildTechLevelUpToWorld = SystemInfoID.GUILD_CHANNEL_TECH_UP_LEVEL_SUCCESS;
            public const int GuildMoneyWanted = SystemInfoID.GUILD_RESOURCE_NO_ENOUGH;
            /// <summary>
            /// Shares GUILD_RESOURCE_NO_ENOUGH with GuildMoneyWanted, so missing money and missing
            /// items show one message.
            /// </summary>
            public const int GuildItemWanted = SystemInfoID.GUILD_RESOURCE_NO_ENOUGH;
            /// <summary>
            /// These three are literal codes, not SystemInfoID names, so they do not follow any
            /// change made there.
            /// </summary>
            public const int GuildWoodNotifyPrev = 20601;
            public const int GuildMineNotifyPrev = 20602;
            public const int GuildJadeNotifyPrev = 20603;
        }
    }
}
