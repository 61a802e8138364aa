/*
 * C2OS_MG message with ID 19526 carrying a target ulong ID and a bool is_cancel that selects the
 * cancel case.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestMGEnemy : Message
        {
            public const ushort __MSGID__ = 19526;
            public const uint __VHASH__ = 2038580728;
            public ulong tar_mg_id;
            public bool is_cancel;

            public RequestMGEnemy() {}

            /// <summary>
            /// tar_mg_id, then is_cancel, following the declaration order. A new instance sends
            /// is_cancel as false.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)16, "tar_mg_id", (byte)1, "is_cancel"};

            public override ushort messageID()
            {
                return 19526;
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
