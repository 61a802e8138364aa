/*
 * Fieldless message 20830. It shares its class name and version hash with the auction group's
 * AutoTransferEnd (21686); the namespace and ID keep them apart.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_CE
{
    public class AutoTransferEnd : Message
    {
        public const ushort __MSGID__ = 20830;

        public const uint __VHASH__ = 2296468483u;

        public AutoTransferEnd()
        {
        }

        public static readonly object[] __META__ = new object[] {
        };

        public override ushort messageID()
        {
            return 20830;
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
