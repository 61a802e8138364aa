/*
 * C2OS_MG message with ID 19537 carrying one ushort domain_id for the domain whose war data is
 * viewed.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestViewMGWarData : Message
        {
            public const ushort __MSGID__ = 19537;
            public const uint __VHASH__ = 1276229196;
            /// <summary>
            /// 领地
            /// </summary>
            public ushort domain_id;

            public RequestViewMGWarData() {}

            /// <summary>
            /// Same one-pair layout as RequestMGWarTargetData at 19543, so only the ID and hash
            /// tell them apart.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "domain_id"};

            public override ushort messageID()
            {
                return 19537;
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
