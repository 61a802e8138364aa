/*
 * Message 21685 reports a result code, an AuctionID and the bid state. The metadata array lists
 * all four fields in declaration order, with the AuctionID's Type after its name.
 */
using PKit;
using TELNERIO.Common.AuctionDef;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class ReplyGivePrice : Message
    {
        public const ushort __MSGID__ = 21685;

        public const uint __VHASH__ = 1816762974u;

        public ushort result_code;

        public AuctionID auction_id;

        /// <summary>
        /// A signed int, unlike the unsigned ID fields. Check has_bid before treating it as a
        /// price.
        /// </summary>
        public int cur_bidder_price; //有竞价时的当前最高竞价金额

        public bool has_bid; //当前有无竞价

        public ReplyGivePrice()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "result_code", (byte)102, "auction_id", typeof(global::TELNERIO.Common.AuctionDef.AuctionID), (byte)13, "cur_bidder_price", (byte)1, "has_bid"
        };

        public override ushort messageID()
        {
            return 21685;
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
