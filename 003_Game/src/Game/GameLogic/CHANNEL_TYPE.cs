using TELNERIO.Common.ChannelDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Chat channels: the server's channel types, then the client's system info channel
    /// (ChatInstManager.CHANNEL_SYSTEMINFO); CHANNEL_MAX is the channel count.
    /// </summary>
    public enum CHANNEL_TYPE
    {
        CHANNEL_TYPE_WORLD = ChannelType.CHANNEL_WORLD,
        CHANNEL_TYPE_FACTION = ChannelType.CHANNEL_FACTION,
        CHANNEL_TYPE_AOI = ChannelType.CHANNEL_AOI,
        CHANNEL_TYPE_TEAM = ChannelType.CHANNEL_TEAM,
        CHANNEL_TYPE_MEDIUM_GUILD = ChannelType.CHANNEL_MEDIUM_GUILD,
        CHANNEL_TYPE_PRIVATE = ChannelType.CHANNEL_PRIVATE,
        CHANNEL_TYPE_INFO = World.ChatInstManager.CHANNEL_SYSTEMINFO,
        CHANNEL_MAX = World.ChatInstManager.CHANNEL_COUNT,
    }
}
