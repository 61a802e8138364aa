/*
 * C2OS_MG message with ID 19538 carrying one ushort domain_id for the domain being given up.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestGiveUpDomain : Message
        {
            public const ushort __MSGID__ = 19538;
            public const uint __VHASH__ = 502349090;
            /// <summary>
            /// 领地
            /// </summary>
            public ushort domain_id;

            public RequestGiveUpDomain() {}

            /// <summary>
            /// Single domain_id pair. Renaming the field requires the same change in this string,
            /// or the two drift apart.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "domain_id"};

            public override ushort messageID()
            {
                return 19538;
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
