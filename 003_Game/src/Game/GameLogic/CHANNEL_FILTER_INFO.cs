/*
 * Each per-channel filter is the matching ChannelFlag bit, so a tab's filter is an OR of bits. ALL
 * ORs all seven channel bits, and DEFAULT equals ALL.
 */
using TELNERIO.Common.ChannelDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Chat tab filters: one ChannelFlag bit per channel; the system tab shows the info channel.
    /// </summary>
    public enum CHANNEL_FILTER_INFO : uint
    {
        CHANNEL_FILTER_WORLD = ChannelFlag.CF_WORLD,
        CHANNEL_FILTER_FACTION = ChannelFlag.CF_FACTION,
        CHANNEL_FILTER_MEDIUM_GUILD = ChannelFlag.CF_GUILD,
        CHANNEL_FILTER_TEAM = ChannelFlag.CF_TEAM,
        CHANNEL_FILTER_PRIVATE = ChannelFlag.CF_PRIVATE,
        CHANNEL_FILTER_AOI = ChannelFlag.CF_AOI,
        CHANNEL_FILTER_INFO = ChannelFlag.CF_INFO,
        /// <summary>
        /// An alias rather than a new bit, so SYSTEM and INFO compare equal.
        /// </summary>
        CHANNEL_FILTER_SYSTEM = CHANNEL_FILTER_INFO,
        CHANNEL_FILTER_ALL = CHANNEL_FILTER_WORLD | CHANNEL_FILTER_FACTION | CHANNEL_FILTER_MEDIUM_GUILD | CHANNEL_FILTER_TEAM
            | CHANNEL_FILTER_PRIVATE | CHANNEL_FILTER_AOI | CHANNEL_FILTER_INFO,
        CHANNEL_FILTER_DEFAULT = CHANNEL_FILTER_ALL,
    }
}
