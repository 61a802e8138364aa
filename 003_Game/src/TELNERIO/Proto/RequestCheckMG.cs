/*
 * C2OS_MG message with ID 19531 that names its target with three strings: the name, a platform
 * flag and a portal flag, sent together.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestCheckMG : Message
        {
            public const ushort __MSGID__ = 19531;
            public const uint __VHASH__ = 2740782487;
            /// <summary>
            /// 帮会名
            /// </summary>
            public string target_mg_name;
            /// <summary>
            /// 平台区
            /// </summary>
            public string target_platform_flag;
            /// <summary>
            /// 游戏区服
            /// </summary>
            public string target_portal_flag;

            public RequestCheckMG() {}

            /// <summary>
            /// Three pairs in field order, one for each string. This class does not check any of
            /// the strings for null or empty.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)31, "target_mg_name", (byte)31, "target_platform_flag", (byte)31, "target_portal_flag"};

            public override ushort messageID()
            {
                return 19531;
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
