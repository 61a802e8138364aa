/*
 * Fieldless C2SS_Buff message with ID 3252, just above NotifyBuffRemove's 3251 in the same
 * namespace.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_Buff
    {
        public class AutoTransferEnd : Message
        {
            public const ushort __MSGID__ = 3252;
            /// <summary>
            /// Same hash as the other AutoTransferEnd classes, so the hash alone does not identify
            /// this one.
            /// </summary>
            public const uint __VHASH__ = 2296468483;


            public AutoTransferEnd() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                return 3252;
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
