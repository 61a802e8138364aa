/*
 * Message 19856 holds an effect type and an effect value as ushort. NotifyWorldActivityStart
 * (19855) has the identical two fields, so the ID and version hash are what separate start from
 * end.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyWorldActivityEnd : Message
    {
        public const ushort __MSGID__ = 19856;

        public const uint __VHASH__ = 2197822933u;

        public ushort effect_type;

        /// <summary>
        /// A ushort, so values range from 0 to 65535.
        /// </summary>
        public ushort effect_value;

        public NotifyWorldActivityEnd()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "effect_type", (byte)12, "effect_value"
        };

        public override ushort messageID()
        {
            return 19856;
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
