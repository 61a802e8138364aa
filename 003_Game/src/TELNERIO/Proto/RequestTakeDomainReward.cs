/*
 * C2OS_MG message with ID 19544 carrying one ushort domain_id, the domain whose reward is taken.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestTakeDomainReward : Message
        {
            public const ushort __MSGID__ = 19544;
            public const uint __VHASH__ = 4061345240;
            /// <summary>
            /// 领地
            /// </summary>
            public ushort domain_id;

            public RequestTakeDomainReward() {}

            /// <summary>
            /// The same single domain_id layout as the other domain messages here.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "domain_id"};

            public override ushort messageID()
            {
                return 19544;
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
