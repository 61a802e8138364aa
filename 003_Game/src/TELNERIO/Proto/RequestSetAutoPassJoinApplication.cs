/*
 * C2OS_MG message with ID 19536 whose single bool, is_set, carries the on or off choice.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestSetAutoPassJoinApplication : Message
        {
            public const ushort __MSGID__ = 19536;
            public const uint __VHASH__ = 3187069209;
            /// <summary>
            /// Ture自动通过加入帮会申请
            /// </summary>
            public bool is_set;

            public RequestSetAutoPassJoinApplication() {}

            /// <summary>
            /// One pair. A default instance sends is_set as false, since bool fields start false.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)1, "is_set"};

            public override ushort messageID()
            {
                return 19536;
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
