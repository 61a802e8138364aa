/*
 * Fieldless C2SS_Auction message with ID 21601. Everything it reports comes from constants and an
 * empty shared metadata array.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_Auction
    {
        public class AutoTransferEnd : Message
        {
            public const ushort __MSGID__ = 21601;
            public const uint __VHASH__ = 2296468483;


            public AutoTransferEnd() {}

            /// <summary>
            /// Static and readonly, so one empty array serves every instance and metaData hands out
            /// that same object.
            /// </summary>
            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                return 21601;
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
