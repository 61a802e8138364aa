/*
 * Message 19852 holds NotifyCastellanInfo's four fields plus a signed technology_content placed
 * second. The metadata follows declaration order, so technology_content sits between city_id and
 * castellan_id.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyOpenCity : Message
    {
        public const ushort __MSGID__ = 19852;

        public const uint __VHASH__ = 1446837374u;

        public ushort city_id;

        /// <summary>
        /// Also present on GuildOccupancyRate, with the same int type.
        /// </summary>
        public int technology_content;

        public ulong castellan_id;

        public string castellan_name;

        public string guild_name;

        public NotifyOpenCity()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "city_id", (byte)13, "technology_content", (byte)16, "castellan_id", (byte)31, "castellan_name", (byte)31, "guild_name"
        };

        public override ushort messageID()
        {
            return 19852;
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
