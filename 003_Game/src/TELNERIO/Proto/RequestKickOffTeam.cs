/*
 * C2OS_Team message with ID 18102 carrying one ulong role_id, the member to remove.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        public class RequestKickOffTeam : Message
        {
            public const ushort __MSGID__ = 18102;
            public const uint __VHASH__ = 1438792505;
            /// <summary>
            /// 角色ID
            /// </summary>
            public ulong role_id;

            public RequestKickOffTeam() {}

            /// <summary>
            /// Same one-pair layout as RequestAppointTeamLeader, so message IDs 18102 and 18103 are
            /// what distinguish them.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)16, "role_id"};

            public override ushort messageID()
            {
                return 18102;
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
