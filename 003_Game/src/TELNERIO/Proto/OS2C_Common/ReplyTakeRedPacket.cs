/*
 * Message 19873 returns a uint ser_id with a ushort result_code, listed in that order by the
 * metadata.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    /**
     * everyone taked on the same red packet, take result_code should be same
     */
    public class ReplyTakeRedPacket : Message
    {
        public const ushort __MSGID__ = 19873;

        public const uint __VHASH__ = 3539209291u;

        /// <summary>
        /// A uint, unlike the ulong ids used elsewhere in these classes.
        /// </summary>
        public uint ser_id;

        public ushort result_code;

        public ReplyTakeRedPacket()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)14, "ser_id", (byte)12, "result_code"
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__, so edit both together.
            return 19873;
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
