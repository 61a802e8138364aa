/*
 * Message 21676 holds two ushort fields, with the result code first and the bag slot second, in
 * the order the metadata lists them.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class ReplyGiveItemAuction : Message
    {
        public const ushort __MSGID__ = 21676;

        public const uint __VHASH__ = 114139786u;

        public ushort result_code; //0x0:sucees,0x1:sl not enough

        public ushort bag_item_slot_id; //result_code== 0 effective

        public ReplyGiveItemAuction()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "result_code", (byte)12, "bag_item_slot_id"
        };

        public override ushort messageID()
        {
            // Hard-coded copy of __MSGID__ (21676). Editing only the constant leaves this method
            // returning the old ID.
            return 21676;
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
