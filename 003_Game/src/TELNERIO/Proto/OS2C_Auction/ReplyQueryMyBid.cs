/*
 * Message 21681 mirrors ReplyQueryMyAuction field for field, so the two can be told apart only by
 * message ID (21681 versus 21680) and version hash, not by shape.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.AuctionDef;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class ReplyQueryMyBid : Message
    {
        public const ushort __MSGID__ = 21681;

        public const uint __VHASH__ = 3060207260u;

        public List<AuctionItemData> auction_item_list; //bided items in auctioning

        public List<AuctionPetData> auction_pet_list; //bided pets in auctioning

        public bool is_finished;

        public ReplyQueryMyBid()
        {
        }

        /// <summary>
        /// Identical to ReplyQueryMyAuction's array. A field change in one reply is not carried
        /// over to the other.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "auction_item_list", typeof(global::TELNERIO.Common.AuctionDef.AuctionItemData), (byte)111, (byte)102, "auction_pet_list", typeof(global::TELNERIO.Common.AuctionDef.AuctionPetData), (byte)1, "is_finished"
        };

        public override ushort messageID()
        {
            // Literal duplicate of __MSGID__, so both must be updated together.
            return 21681;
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
