/*
 * Message 21682 returns a result code together with the AuctionID it applies to. The code's values
 * are not listed in this class.
 */
using PKit;
using TELNERIO.Common.AuctionDef;

namespace TELNERIO.Proto.OS2C_Auction
{
    /**
     * 拍卖品下架,出售物品回包
     */
    public class ReplyCancelAuction : Message
    {
        public const ushort __MSGID__ = 21682;

        public const uint __VHASH__ = 2957626291u;

        public ushort result_code;

        public AuctionID auction_id;

        public ReplyCancelAuction()
        {
        }

        /// <summary>
        /// metaData() hands back this same static array on every call, so callers share one array
        /// and any element they change is seen by every instance.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)12, "result_code", (byte)102, "auction_id", typeof(global::TELNERIO.Common.AuctionDef.AuctionID)
        };

        public override ushort messageID()
        {
            return 21682;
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
