/*
 * Fieldless C2OS_MG message with ID 19539. Unlike RequestDomainInfo, it names no domain.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestDomainList : Message
        {
            public const ushort __MSGID__ = 19539;
            public const uint __VHASH__ = 2294314469;


            public RequestDomainList() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // This literal has to stay equal to __MSGID__.
                return 19539;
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
