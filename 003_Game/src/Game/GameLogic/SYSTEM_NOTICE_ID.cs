namespace Game.GameLogic
{
    /// <summary>
    /// Chat notices: the system info IDs of the chat band, and the content ID that marks a notice
    /// given as "id#arg1#arg2...".
    /// </summary>
    public enum SYSTEM_NOTICE_ID
    {
        CONTENT_ID_TABLE = TELNERIO.Common.ChannelDef.@_.STRING_WITH_PARAMS_FLAG,
        CHAT_NO_FACTION = SystemInfoID.NOT_USE_FACTION_CHANNEL,
        CHAT_NO_GUILD = SystemInfoID.NOT_USE_MEDIUM_GUILD_CHANNEL,
        CHAT_NO_TEAM = SystemInfoID.NOT_USE_TEAM_CHANNEL,
        CHAT_CHANNEL_RUNNING_CD_PREFORMAT = SystemInfoID.SPEAK_TOO_OFTEN,
        CHAT_NO_WORLD_LIMITLEVEL = SystemInfoID.CHANNEL_LEVEL_LIMIT,
        CHAT_NO_PLAYER = SystemInfoID.NO_ONLINE_PRIVATRE_PLAYER,
        CHAT_SPEAK_TOO_SHORT = 8008,
        CHAT_ACCOUNT_BANNED = 8009,
    }
}
