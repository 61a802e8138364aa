/*
 * C2OS_MG message with ID 19541 that carries one ulong, tar_mg_id, the target of the declaration.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestDeclareWarManor : Message
        {
            public const ushort __MSGID__ = 19541;
            public const uint __VHASH__ = 3658321654;
            /// <summary>
            /// 被宣战的帮会ID
            /// </summary>
            public ulong tar_mg_id;

            public RequestDeclareWarManor() {}

            public static readonly object[] __META__ = new object[] {(byte)16, "tar_mg_id"};

            public override ushort messageID()
            {
                // One below RequestDeclareWarDomain's 19542. This literal must match __MSGID__.
                return 19541;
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
