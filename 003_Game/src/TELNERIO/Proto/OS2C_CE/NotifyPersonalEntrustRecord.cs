/*
 * Message 20829 carries one EntrustRecordProfile and a ushort operation code. Here the struct
 * comes first, and the metadata keeps that order.
 */
using PKit;
using TELNERIO.Common.CurrencyExchangeDef;

namespace TELNERIO.Proto.OS2C_CE
{
    public class NotifyPersonalEntrustRecord : Message
    {
        public const ushort __MSGID__ = 20829;

        public const uint __VHASH__ = 3668230127u;

        public EntrustRecordProfile entrust_record;

        /// <summary>
        /// A bare ushort that is not typed to any set of constants, so any value from 0 to 65535
        /// can be assigned.
        /// </summary>
        public ushort entrust_record_opt;

        public NotifyPersonalEntrustRecord()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)102, "entrust_record", typeof(global::TELNERIO.Common.CurrencyExchangeDef.EntrustRecordProfile), (byte)12, "entrust_record_opt"
        };

        public override ushort messageID()
        {
            return 20829;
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
