/*
 * Fieldless message 21675. The same version hash appears on the AutoTransferStart classes in
 * OS2C_CE and OS2C_Common, so only the message ID separates the three.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class AutoTransferStart : Message
    {
        public const ushort __MSGID__ = 21675;

        public const uint __VHASH__ = 2589779283u;

        public AutoTransferStart()
        {
        }

        public static readonly object[] __META__ = new object[] {
        };

        public override ushort messageID()
        {
            return 21675;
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
