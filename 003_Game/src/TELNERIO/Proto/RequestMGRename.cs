/*
 * C2OS_MG message with ID 19530 carrying one string, new_mg_name.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestMGRename : Message
        {
            public const ushort __MSGID__ = 19530;
            public const uint __VHASH__ = 3617048121;
            /// <summary>
            /// 新名字
            /// </summary>
            public string new_mg_name;

            public RequestMGRename() {}

            /// <summary>
            /// Single string pair. This class does not check the name for null, empty or length.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)31, "new_mg_name"};

            public override ushort messageID()
            {
                return 19530;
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
