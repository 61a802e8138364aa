/*
 * Declares only an AutoTransferStart message with ID 21475. It has the same version hash and empty
 * field table as the AutoTransferStart classes in the other namespaces.
 */
namespace TELNERIO.Proto.TS2C_Billboard
{
    using PKit;

    public class AutoTransferStart : Message
    {

        public const ushort __MSGID__ = 21475;
        public const uint __VHASH__ = 2589779283;

        public AutoTransferStart()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 21475;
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
