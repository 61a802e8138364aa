/*
 * Message 19872 wraps a single RedPacketData. ReplyGiveRedPacket (19871) and ReplyTakeRedPacket
 * (19873) are the neighbouring red packet messages.
 */
using PKit;
using TELNERIO.Common.RedPacketDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyRedPacket : Message
    {
        public const ushort __MSGID__ = 19872;

        public const uint __VHASH__ = 2597240608u;

        /// <summary>
        /// Null until assigned. The metadata records RedPacketData as its type.
        /// </summary>
        public RedPacketData data;

        public NotifyRedPacket()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)102, "data", typeof(global::TELNERIO.Common.RedPacketDef.RedPacketData)
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__.
            return 19872;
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
