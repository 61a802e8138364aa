/*
 * C2SS_BattleField message with ID 3503 that answers an entry invite. It names the battlefield by
 * ushort data ID and uint instance ID, followed by a bool accept.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        /// <summary>
        /// 回应进入战场邀请
        /// </summary>
        public class ReplyEnterBattleFieldInvite : Message
        {
            public const ushort __MSGID__ = 3503;
            public const uint __VHASH__ = 1364476844;
            /// <summary>
            /// 战场数据ID
            /// </summary>
            public ushort battle_field_id;
            /// <summary>
            /// 战场实例ID
            /// </summary>
            public uint battle_field_inst_id;
            /// <summary>
            /// 是否接受进入战场邀请
            /// </summary>
            public bool accept;

            public ReplyEnterBattleFieldInvite() {}

            /// <summary>
            /// Three tag and name pairs that follow the field order. battle_field_inst_id is the
            /// uint, separate from the ushort battle_field_id, and the two must not be swapped.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "battle_field_id", (byte)14, "battle_field_inst_id", (byte)1, "accept"};

            public override ushort messageID()
            {
                // Same value as __MSGID__; keep them equal.
                return 3503;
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
