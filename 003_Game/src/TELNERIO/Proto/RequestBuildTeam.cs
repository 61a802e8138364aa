/*
 * Fieldless C2OS_Team message with ID 18106. Its empty metadata means it carries nothing beyond
 * its identity.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        public class RequestBuildTeam : Message
        {
            public const ushort __MSGID__ = 18106;
            public const uint __VHASH__ = 1941505630;


            public RequestBuildTeam() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // This literal must match __MSGID__.
                return 18106;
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
