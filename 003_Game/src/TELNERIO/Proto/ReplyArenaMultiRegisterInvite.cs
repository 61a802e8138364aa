/*
 * C2SS_BattleField message with ID 3502 carrying three fields: the inviting role as a ulong, a
 * ushort battlefield ID and a bool is_agree.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_BattleField
    {
        public class ReplyArenaMultiRegisterInvite : Message
        {
            public const ushort __MSGID__ = 3502;
            public const uint __VHASH__ = 4052201100;
            public ulong invite_role_id;
            public ushort battle_field_id;
            public bool is_agree;

            public ReplyArenaMultiRegisterInvite() {}

            /// <summary>
            /// Tag and name pairs in declaration order: invite_role_id, battle_field_id, then
            /// is_agree. Reordering either the fields or this list makes them disagree.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)16, "invite_role_id", (byte)12, "battle_field_id", (byte)1, "is_agree"};

            public override ushort messageID()
            {
                return 3502;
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
