/*
 * Fieldless C2SS_BattleField message with ID 3510, the highest battlefield ID in this document. It
 * carries no payload.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        public class AutoTransferEnd : Message
        {
            public const ushort __MSGID__ = 3510;
            public const uint __VHASH__ = 2296468483;


            public AutoTransferEnd() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // Must stay equal to __MSGID__, because the constant and this override report the
                // same ID.
                return 3510;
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
