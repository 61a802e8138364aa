/*
 * Fieldless C2SS_BattleField message with ID 3507. It sends no destination field, only the message
 * identity.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        /// <summary>
        /// 请求传送到金币BOSS
        /// </summary>
        public class RequestTransferGoldBoss : Message
        {
            public const ushort __MSGID__ = 3507;
            public const uint __VHASH__ = 96467647;


            public RequestTransferGoldBoss() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // This literal must equal __MSGID__.
                return 3507;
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
