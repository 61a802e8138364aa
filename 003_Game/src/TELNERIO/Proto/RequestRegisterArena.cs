/*
 * C2SS_BattleField message with ID 3501 carrying a ushort battlefield data ID and a bool is_multi.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        public class RequestRegisterArena : Message
        {
            public const ushort __MSGID__ = 3501;
            public const uint __VHASH__ = 3689346955;
            /// <summary>
            /// 战场数据ID
            /// </summary>
            public ushort battle_field_id;
            /// <summary>
            /// 是否多人报名
            /// </summary>
            public bool is_multi;

            public RequestRegisterArena() {}

            /// <summary>
            /// battle_field_id comes first, then is_multi. ReplyArenaMultiRegisterInvite at 3502
            /// uses the same battle_field_id name for its own ushort.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "battle_field_id", (byte)1, "is_multi"};

            public override ushort messageID()
            {
                return 3501;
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
