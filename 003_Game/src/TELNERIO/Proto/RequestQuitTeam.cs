/*
 * Fieldless C2OS_Team message with ID 18101. Quitting needs no argument beyond the message itself.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_Team
    {
        /// <summary>
        ///  小队相关
        /// </summary>
        public class RequestQuitTeam : Message
        {
            public const ushort __MSGID__ = 18101;
            public const uint __VHASH__ = 1887877486;


            public RequestQuitTeam() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // Literal that must equal __MSGID__.
                return 18101;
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
