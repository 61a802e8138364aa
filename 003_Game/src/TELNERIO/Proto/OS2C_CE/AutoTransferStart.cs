/*
 * Fieldless message 20825. Version hash 2589779283 is also used by the AutoTransferStart classes
 * with IDs 21675 and 19850, so the ID is what distinguishes it.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_CE
{
    public class AutoTransferStart : Message
    {
        public const ushort __MSGID__ = 20825;

        public const uint __VHASH__ = 2589779283u;

        public AutoTransferStart()
        {
        }

        public static readonly object[] __META__ = new object[] {
        };

        public override ushort messageID()
        {
            return 20825;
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
