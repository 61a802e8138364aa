/*
 * Named integer codes 0 through 9 for auction events. The class holds only constants and, unlike
 * its neighbours, does not derive from Message.
 */
using PKit;
using TELNERIO.Common.AuctionDef;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class AuctionEvent
    {
        public const int NONE = 0;

        public const int NEW_AUCTION = 1;

        public const int OLD_BIDDER = 2;

        public const int NEW_BIDDER = 3;

        public const int UPDATE_PRICE = 4;

        public const int DEAL_OLD_BUY = 5;

        public const int DEAL_BUY = 6;

        public const int DEAL_SELL = 7;

        public const int FLOW = 8;

        public const int CANCEL_SELL = 9;
    }
}
