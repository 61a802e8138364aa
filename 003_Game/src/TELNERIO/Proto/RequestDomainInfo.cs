/*
 * C2OS_MG message with ID 19540 that carries one ushort domain_id selecting the domain being asked
 * about.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestDomainInfo : Message
        {
            public const ushort __MSGID__ = 19540;
            public const uint __VHASH__ = 2308488698;
            /// <summary>
            /// 领地
            /// </summary>
            public ushort domain_id;

            public RequestDomainInfo() {}

            /// <summary>
            /// Same single domain_id pair as RequestGiveUpDomain and other domain messages here, so
            /// the message ID is what sets them apart.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "domain_id"};

            public override ushort messageID()
            {
                return 19540;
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
