/*
 * Fieldless C2OS_Team message with ID 18108 that carries nothing but its identity.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        public class RequestStopTeamMatch : Message
        {
            public const ushort __MSGID__ = 18108;
            public const uint __VHASH__ = 767733732;


            public RequestStopTeamMatch() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // This literal has to match __MSGID__.
                return 18108;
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
