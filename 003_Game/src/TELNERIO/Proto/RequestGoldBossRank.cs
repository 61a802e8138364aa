/*
 * Fieldless C2SS_BattleField message with ID 3508. It carries no parameters, only its identity.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        /// <summary>
        /// 请求金币怪物排名
        /// </summary>
        public class RequestGoldBossRank : Message
        {
            public const ushort __MSGID__ = 3508;
            public const uint __VHASH__ = 1847524466;


            public RequestGoldBossRank() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // Must equal __MSGID__, since both report this message's ID.
                return 3508;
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
