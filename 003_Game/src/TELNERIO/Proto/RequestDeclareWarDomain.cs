/*
 * C2OS_MG message with ID 19542 carrying a ushort domain ID and a signed int bid of funds.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestDeclareWarDomain : Message
        {
            public const ushort __MSGID__ = 19542;
            public const uint __VHASH__ = 2538941746;
            /// <summary>
            /// 领地ID
            /// </summary>
            public ushort domain_id;
            /// <summary>
            /// 投标的帮会资金
            /// </summary>
            public int bid_mg_fund;

            public RequestDeclareWarDomain() {}

            /// <summary>
            /// domain_id comes first, then bid_mg_fund. Because bid_mg_fund is signed, nothing in
            /// its type stops a negative bid.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "domain_id", (byte)13, "bid_mg_fund"};

            public override ushort messageID()
            {
                return 19542;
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
