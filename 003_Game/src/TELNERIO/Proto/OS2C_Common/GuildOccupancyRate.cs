/*
 * A four-field record derived from Struct rather than Message, so it has no message ID.
 * ReplyGuildOccupancyRateInCity (19851) embeds a list of it.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class GuildOccupancyRate : Struct
    {
        public const uint __VHASH__ = 993938452u;

        public ulong guild_id;

        public ushort city_id;

        public int technology_content;

        /// <summary>
        /// The only float field in these classes, and it has its own tag in the metadata.
        /// </summary>
        public float rate;

        public GuildOccupancyRate()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)16, "guild_id", (byte)12, "city_id", (byte)13, "technology_content", (byte)21, "rate"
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
