/*
 * Fieldless C2SS_BattleField message with ID 3506. It carries no target data, so the message
 * itself does not say which boss it concerns.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        /// <summary>
        /// 挑战地图的金Boss
        /// </summary>
        public class RequestChallengeRegister : Message
        {
            public const ushort __MSGID__ = 3506;
            public const uint __VHASH__ = 3782125872;


            public RequestChallengeRegister() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // Literal twin of __MSGID__; the two must stay equal.
                return 3506;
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
