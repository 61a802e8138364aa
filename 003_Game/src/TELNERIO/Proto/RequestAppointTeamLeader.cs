/*
 * C2OS_Team message with ID 18103 whose only field is a ulong role_id naming the role in a leader
 * appointment request.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        public class RequestAppointTeamLeader : Message
        {
            public const ushort __MSGID__ = 18103;
            public const uint __VHASH__ = 553250938;
            /// <summary>
            /// 角色ID
            /// </summary>
            public ulong role_id;

            public RequestAppointTeamLeader() {}

            /// <summary>
            /// Single pair for role_id. Renaming the field without this string would leave them out
            /// of step.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)16, "role_id"};

            public override ushort messageID()
            {
                return 18103;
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
