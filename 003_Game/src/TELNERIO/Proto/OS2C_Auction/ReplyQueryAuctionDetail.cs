/*
 * Message 21679 returns two lists, item details first and pet details second. Each list entry in
 * the metadata starts with an extra leading tag, then the element tag, the name and the element
 * type.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.AuctionDef;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class ReplyQueryAuctionDetail : Message
    {
        public const ushort __MSGID__ = 21679;

        public const uint __VHASH__ = 1707201165u;

        /// <summary>
        /// Null until assigned, because the constructor initializes no list.
        /// </summary>
        public List<AuctionItemDetail> auction_item_detail_list;

        public List<AuctionPetDetail> auction_pet_detail_list;

        public ReplyQueryAuctionDetail()
        {
        }

        /// <summary>
        /// The item list is described before the pet list, matching the field order.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "auction_item_detail_list", typeof(global::TELNERIO.Common.AuctionDef.AuctionItemDetail), (byte)111, (byte)102, "auction_pet_detail_list", typeof(global::TELNERIO.Common.AuctionDef.AuctionPetDetail)
        };

        public override ushort messageID()
        {
            return 21679;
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
