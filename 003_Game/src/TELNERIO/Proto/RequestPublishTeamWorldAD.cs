/*
 * C2OS_Team message with ID 18107 whose only field is a ushort vip_level.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        public class RequestPublishTeamWorldAD : Message
        {
            public const ushort __MSGID__ = 18107;
            public const uint __VHASH__ = 3855431252;
            /// <summary>
            /// 队伍要求Vip等级
            /// </summary>
            public ushort vip_level;

            public RequestPublishTeamWorldAD() {}

            /// <summary>
            /// One pair for vip_level. As a ushort, the value is capped at 65535.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "vip_level"};

            public override ushort messageID()
            {
                return 18107;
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
