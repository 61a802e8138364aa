/*
 * Fieldless C2OS_Team message with ID 18109. Its metadata array is empty, so it carries nothing
 * beyond its identity.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        public class AutoTransferEnd : Message
        {
            public const ushort __MSGID__ = 18109;
            /// <summary>
            /// This hash is shared with the other AutoTransferEnd classes here, so the hash alone
            /// cannot tell them apart.
            /// </summary>
            public const uint __VHASH__ = 2296468483;


            public AutoTransferEnd() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                return 18109;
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
