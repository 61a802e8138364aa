/*
 * C2OS_MG message with ID 19524 that answers with a target ulong ID and a bool is_agree.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestMGFriendAnswer : Message
        {
            public const ushort __MSGID__ = 19524;
            public const uint __VHASH__ = 1656973993;
            public ulong tar_mg_id;
            public bool is_agree;

            public RequestMGFriendAnswer() {}

            /// <summary>
            /// Same tags as RequestMGEnemy's metadata but with a different flag name, so only the
            /// message ID and hash separate the two.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)16, "tar_mg_id", (byte)1, "is_agree"};

            public override ushort messageID()
            {
                return 19524;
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
