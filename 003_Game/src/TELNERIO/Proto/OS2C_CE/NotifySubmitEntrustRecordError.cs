/*
 * Message 20826 holds two ushort fields, err_code and entrust_opt_type, which the metadata lists
 * in declaration order.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_CE
{
    public class NotifySubmitEntrustRecordError : Message
    {
        public const ushort __MSGID__ = 20826;

        public const uint __VHASH__ = 2537065724u;

        public ushort err_code;

        public ushort entrust_opt_type;

        public NotifySubmitEntrustRecordError()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "err_code", (byte)12, "entrust_opt_type"
        };

        public override ushort messageID()
        {
            // Must equal __MSGID__, because the method returns a literal and does not read the
            // constant.
            return 20826;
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
