/*
 * Fieldless C2SS_BattleField message with ID 3509. It names no rank or boss, only its identity.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        /// <summary>
        /// 领取金币BOSS排名奖励
        /// </summary>
        public class RequestTakeGoldBossReward : Message
        {
            public const ushort __MSGID__ = 3509;
            public const uint __VHASH__ = 2430507909;


            public RequestTakeGoldBossReward() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                // Literal copy of __MSGID__; keep both equal.
                return 3509;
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
