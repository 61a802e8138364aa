/*
 * Message 19865 returns two client flags and an is_success bool. ReplyMallTotalPrice (19864)
 * carries the same two flags ahead of its price list.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyMallAutoBuy : Message
    {
        public const ushort __MSGID__ = 19865;

        public const uint __VHASH__ = 1654877038u;

        /// <summary>
        /// The flags differ in width: client_flag_1 is ushort and client_flag_2 is ulong.
        /// </summary>
        public ushort client_flag_1;

        public ulong client_flag_2;

        public bool is_success;

        public ReplyMallAutoBuy()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "client_flag_1", (byte)16, "client_flag_2", (byte)1, "is_success"
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__.
            return 19865;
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
