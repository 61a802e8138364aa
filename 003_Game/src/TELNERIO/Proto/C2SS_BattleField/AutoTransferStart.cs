/*
 * Fieldless C2SS_BattleField message with ID 3500, the lowest of the 3500 to 3510 battlefield IDs
 * shown here.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        public class AutoTransferStart : Message
        {
            public const ushort __MSGID__ = 3500;
            public const uint __VHASH__ = 2589779283;


            public AutoTransferStart() {}

            /// <summary>
            /// Empty metadata describes no fields. Every instance shares this array, so callers
            /// must not write into it.
            /// </summary>
            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                return 3500;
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
