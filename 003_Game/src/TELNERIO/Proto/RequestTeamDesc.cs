/*
 * C2OS_Team message with ID 18105 carrying one uint team_id, the team whose description is
 * requested.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        public class RequestTeamDesc : Message
        {
            public const ushort __MSGID__ = 18105;
            public const uint __VHASH__ = 1694924033;
            public uint team_id;

            public RequestTeamDesc() {}

            /// <summary>
            /// team_id is a uint, narrower than the ulong role IDs in the other team messages.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)14, "team_id"};

            public override ushort messageID()
            {
                return 18105;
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
