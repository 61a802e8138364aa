/*
 * Fieldless message 21686. It shares version hash 2296468483 with the same-named class in OS2C_CE,
 * whose ID is 20830, so only the namespace and message ID tell them apart.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class AutoTransferEnd : Message
    {
        public const ushort __MSGID__ = 21686;

        public const uint __VHASH__ = 2296468483u;

        public AutoTransferEnd()
        {
        }

        public static readonly object[] __META__ = new object[] {
        };

        public override ushort messageID()
        {
            return 21686;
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
