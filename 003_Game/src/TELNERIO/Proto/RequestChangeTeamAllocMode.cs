/*
 * C2OS_Team message with ID 18104 that carries one ushort, alloc_mode. This class does not define
 * which values it may take.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        public class RequestChangeTeamAllocMode : Message
        {
            public const ushort __MSGID__ = 18104;
            public const uint __VHASH__ = 1234511475;
            public ushort alloc_mode;

            public RequestChangeTeamAllocMode() {}

            /// <summary>
            /// Single pair for alloc_mode, the only field.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "alloc_mode"};

            public override ushort messageID()
            {
                return 18104;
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
