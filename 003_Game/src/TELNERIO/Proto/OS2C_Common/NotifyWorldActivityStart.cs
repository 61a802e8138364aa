/*
 * Message 19855 pairs with NotifyWorldActivityEnd (19856): the same two ushort fields, effect_type
 * then effect_value, in the same metadata order.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyWorldActivityStart : Message
    {
        public const ushort __MSGID__ = 19855;

        public const uint __VHASH__ = 2573998968u;

        public ushort effect_type;

        public ushort effect_value;

        public NotifyWorldActivityStart()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "effect_type", (byte)12, "effect_value"
        };

        public override ushort messageID()
        {
            // Literal value, so changing __MSGID__ alone leaves this returning 19855.
            return 19855;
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
