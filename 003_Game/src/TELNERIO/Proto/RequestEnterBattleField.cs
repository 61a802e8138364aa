/*
 * C2SS_BattleField message with ID 3504 that names a battlefield by ushort data ID and uint
 * instance ID. It carries the same pair as ReplyEnterBattleFieldInvite, without the accept flag.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        /// <summary>
        /// 进入战场
        /// </summary>
        public class RequestEnterBattleField : Message
        {
            public const ushort __MSGID__ = 3504;
            public const uint __VHASH__ = 3203417650;
            /// <summary>
            /// 战场数据ID
            /// </summary>
            public ushort battle_field_id;
            /// <summary>
            /// 战场实例ID
            /// </summary>
            public uint battle_field_inst_id;

            public RequestEnterBattleField() {}

            /// <summary>
            /// Two pairs in field order: battle_field_id, then battle_field_inst_id. Keep them in
            /// step with the declarations.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "battle_field_id", (byte)14, "battle_field_inst_id"};

            public override ushort messageID()
            {
                return 3504;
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
