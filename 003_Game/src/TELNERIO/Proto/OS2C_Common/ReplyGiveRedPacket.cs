/*
 * Message 19871 returns a signed bind_smoney amount, a uint count and a result_code placed last.
 * The metadata keeps that declaration order.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyGiveRedPacket : Message
    {
        public const ushort __MSGID__ = 19871;

        public const uint __VHASH__ = 2787299443u;

        /// <summary>
        /// A signed int, so the type admits negative amounts.
        /// </summary>
        public int bind_smoney;

        public uint count;

        public ushort result_code;

        public ReplyGiveRedPacket()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)13, "bind_smoney", (byte)14, "count", (byte)12, "result_code"
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__.
            return 19871;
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
