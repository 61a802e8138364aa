/*
 * Message 21680 returns an item list, a pet list and an is_finished flag. Its field names, types
 * and metadata match ReplyQueryMyBid exactly; only the ID and version hash differ.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.AuctionDef;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class ReplyQueryMyAuction : Message
    {
        public const ushort __MSGID__ = 21680;

        public const uint __VHASH__ = 4122370087u;

        public List<AuctionItemData> auction_item_list; //own items in auctioning

        public List<AuctionPetData> auction_pet_list; //own pets in auctioning

        /// <summary>
        /// Bool fields in these classes take a single tag in the metadata, with no Type after the
        /// name.
        /// </summary>
        public bool is_finished;

        public ReplyQueryMyAuction()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "auction_item_list", typeof(global::TELNERIO.Common.AuctionDef.AuctionItemData), (byte)111, (byte)102, "auction_pet_list", typeof(global::TELNERIO.Common.AuctionDef.AuctionPetData), (byte)1, "is_finished"
        };

        public override ushort messageID()
        {
            return 21680;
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
