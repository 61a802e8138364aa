/*
 * Fieldless message 19850. Its version hash matches the auction (21675) and CE (20825)
 * AutoTransferStart classes, so the message ID is the distinguishing value.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class AutoTransferStart : Message
    {
        public const ushort __MSGID__ = 19850;

        public const uint __VHASH__ = 2589779283u;

        public AutoTransferStart()
        {
        }

        public static readonly object[] __META__ = new object[] {
        };

        public override ushort messageID()
        {
            return 19850;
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
