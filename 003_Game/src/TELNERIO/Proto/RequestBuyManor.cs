/*
 * Fieldless C2OS_MG message with ID 19527. It reports only its ID, its version hash and an empty
 * metadata array.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestBuyManor : Message
        {
            public const ushort __MSGID__ = 19527;
            public const uint __VHASH__ = 4118712515;


            public RequestBuyManor() {}

            /// <summary>
            /// There are no fields to describe, so every instance returns this one empty array.
            /// </summary>
            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                return 19527;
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
