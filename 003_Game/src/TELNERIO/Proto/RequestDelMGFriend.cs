/*
 * C2OS_MG message with ID 19525 carrying a single ulong tar_mg_id and nothing else.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestDelMGFriend : Message
        {
            public const ushort __MSGID__ = 19525;
            public const uint __VHASH__ = 3537041574;
            public ulong tar_mg_id;

            public RequestDelMGFriend() {}

            /// <summary>
            /// Same layout as RequestDeclareWarManor's metadata, one pair for tar_mg_id, so only
            /// the ID and hash tell them apart.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)16, "tar_mg_id"};

            public override ushort messageID()
            {
                return 19525;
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
