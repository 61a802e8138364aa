/*
 * Fieldless C2SS_BattleField message with ID 3505. Unlike RequestEnterBattleField, it names no
 * battlefield.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        public class RequestLeaveBattleField : Message
        {
            public const ushort __MSGID__ = 3505;
            public const uint __VHASH__ = 2633274922;


            public RequestLeaveBattleField() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // Literal copy of __MSGID__.
                return 3505;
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
