/*
 * Fieldless C2OS_MG message whose only content is its identity: message ID 19545, a version hash
 * and empty field metadata.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class AutoTransferEnd : Message
        {
            public const ushort __MSGID__ = 19545;
            /// <summary>
            /// This hash is the same as every AutoTransferEnd class in this document, so the hash
            /// alone cannot tell them apart.
            /// </summary>
            public const uint __VHASH__ = 2296468483;


            public AutoTransferEnd() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                return 19545;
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
