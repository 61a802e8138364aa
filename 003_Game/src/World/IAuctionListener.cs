/*
 * Auction list callbacks; removal needs both a ushort type and the auction ID, and one call clears
 * every auction.
 */
using Net;

namespace World
{
    public interface IAuctionListener
    {
        void OnAuctionAdd(AuctionInst auctionInst);

        void OnAuctionRemove(ushort type, ulong auctionID);

        void OnAuctionUpdate(AuctionInst auctionInst);

        void OnAuctionRemoveAll();
    }
}
