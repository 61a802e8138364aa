/*
 * Fieldless C2OS_MG message with ID 19529. It names no manor, only its own identity.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestManorInfo : Message
        {
            public const ushort __MSGID__ = 19529;
            public const uint __VHASH__ = 4144713492;


            public RequestManorInfo() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // This literal must match __MSGID__.
                return 19529;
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
