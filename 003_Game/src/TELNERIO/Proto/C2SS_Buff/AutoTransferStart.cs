/*
 * Fieldless C2SS_Buff message with ID 3250. It reports only constants and an empty shared metadata
 * array.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_Buff
    {
        public class AutoTransferStart : Message
        {
            public const ushort __MSGID__ = 3250;
            public const uint __VHASH__ = 2589779283;


            public AutoTransferStart() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // Kept as a literal that must equal __MSGID__, 3250.
                return 3250;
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
}
