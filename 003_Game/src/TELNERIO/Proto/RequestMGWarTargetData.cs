/*
 * C2OS_MG message with ID 19543 carrying one ushort domain_id, the domain whose war target data is
 * wanted.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestMGWarTargetData : Message
        {
            public const ushort __MSGID__ = 19543;
            public const uint __VHASH__ = 343819742;
            /// <summary>
            /// 领地ID
            /// </summary>
            public ushort domain_id;

            public RequestMGWarTargetData() {}

            /// <summary>
            /// Only the domain_id pair, the same layout as RequestViewMGWarData at 19537.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "domain_id"};

            public override ushort messageID()
            {
                return 19543;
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
