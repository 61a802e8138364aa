/*
 * Message 19853 holds a city id, a castellan id and name, and a guild name. NotifyOpenCity (19852)
 * carries the same four fields plus technology_content.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyCastellanInfo : Message
    {
        public const ushort __MSGID__ = 19853;

        public const uint __VHASH__ = 662038205u;

        public ushort city_id;

        public ulong castellan_id;

        /// <summary>
        /// String fields are null until assigned, because the constructor sets no defaults.
        /// </summary>
        public string castellan_name;

        public string guild_name;

        public NotifyCastellanInfo()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "city_id", (byte)16, "castellan_id", (byte)31, "castellan_name", (byte)31, "guild_name"
        };

        public override ushort messageID()
        {
            return 19853;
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
