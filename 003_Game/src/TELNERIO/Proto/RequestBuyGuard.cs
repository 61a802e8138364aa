/*
 * C2OS_MG message with ID 19528 that pairs a ushort position index with a uint NPC data ID for
 * that position.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestBuyGuard : Message
        {
            public const ushort __MSGID__ = 19528;
            public const uint __VHASH__ = 1364474601;
            /// <summary>
            /// 位置索引
            /// </summary>
            public ushort pos_id;
            /// <summary>
            /// NPC怪物数据ID(为0代表删除)
            /// </summary>
            public uint npc_type;

            public RequestBuyGuard() {}

            /// <summary>
            /// pos_id comes before npc_type, as in the field declarations. Change both orders
            /// together.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "pos_id", (byte)14, "npc_type"};

            public override ushort messageID()
            {
                return 19528;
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
