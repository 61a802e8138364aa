/*
 * Fieldless C2OS_Team message with ID 18100, carrying only its identity and an empty metadata
 * list.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        public class AutoTransferStart : Message
        {
            public const ushort __MSGID__ = 18100;
            public const uint __VHASH__ = 2589779283;


            public AutoTransferStart() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // Literal copy of __MSGID__. Changing either one without the other makes the
                // constant and the reported ID disagree.
                return 18100;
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
