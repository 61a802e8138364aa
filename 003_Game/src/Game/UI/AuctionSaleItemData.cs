/*
 * Holds the data for one auction row. Instances come from SimplePool, are matched to list rows by
 * auctionID, and are cleared by Reset and sent back to the pool by ToPool.
 */
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    public class AuctionSaleItemData : SimplePool<AuctionSaleItemData>, IListItemDataListener, IPool<AuctionSaleItemData>
    {
        /// <summary>
        /// Row key. AuctionBasePage stores it as the row's user data and matches adds, updates and
        /// removals on it.
        /// </summary>
        public string auctionID;

        public ushort itemTemplateID;
        public string itemCount;
        public string unitPrice;
        public string totalPrice;
        public int remainTime;
        public bool showRemainTime;

        /// <summary>
        /// Matches a row's user data against auctionID. The user data must be a string or null,
        /// since any other type makes the cast throw.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return auctionID == (string)userData;
        }
        
        /// <summary>
        /// Restores every field to zero, empty or false and returns this instance so that it can be
        /// reused.
        /// </summary>
        public AuctionSaleItemData Reset()
        {
            itemTemplateID = 0;
            itemCount = string.Empty;
            unitPrice = string.Empty;
            totalPrice = string.Empty;
            remainTime = 0;
            showRemainTime = false;
            auctionID = string.Empty;
            return this;
        }

        /// <summary>
        /// Sends this instance back to the shared pool, where it can be handed out again.
        /// </summary>
        public void ToPool()
        {
            SimplePool<AuctionSaleItemData>.ToPool(this);
        }
    };
};
