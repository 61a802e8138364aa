/*
 * Message 19851 returns a list of GuildOccupancyRate, the Struct declared alongside it in
 * OS2C_Common, each entry holding a guild id, city id, technology content and rate.
 */
using PKit;
using System.Collections.Generic;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyGuildOccupancyRateInCity : Message
    {
        public const ushort __MSGID__ = 19851;

        public const uint __VHASH__ = 1332297997u;

        public List<GuildOccupancyRate> info;

        public ReplyGuildOccupancyRateInCity()
        {
        }

        /// <summary>
        /// The element type is named by its full OS2C_Common namespace, not a Common.*Def one like
        /// most list elements in these classes.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "info", typeof(global::TELNERIO.Proto.OS2C_Common.GuildOccupancyRate)
        };

        public override ushort messageID()
        {
            return 19851;
        }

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
