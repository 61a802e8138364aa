/*
 * Message 21683 pairs an event code with one AuctionItemData. The metadata lists both fields in
 * declaration order, with the struct's Type after its name.
 */
using PKit;
using TELNERIO.Common.AuctionDef;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class NotifyAuctionItemChange : Message
    {
        public const ushort __MSGID__ = 21683;

        public const uint __VHASH__ = 244016799u;

        /// <summary>
        /// AuctionEvent's constants, 0 through 9, fit in this ushort, but the field is not typed to
        /// them and accepts any value from 0 to 65535.
        /// </summary>
        public ushort auction_event;

        public AuctionItemData auction_item_data;

        public NotifyAuctionItemChange()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "auction_event", (byte)102, "auction_item_data", typeof(global::TELNERIO.Common.AuctionDef.AuctionItemData)
        };

        public override ushort messageID()
        {
            return 21683;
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
