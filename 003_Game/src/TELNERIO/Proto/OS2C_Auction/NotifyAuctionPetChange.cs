/*
 * Message 21684 is the pet counterpart of 21683: an event code plus one AuctionPetData, described
 * in the same field order by the metadata array.
 */
using PKit;
using TELNERIO.Common.AuctionDef;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class NotifyAuctionPetChange : Message
    {
        public const ushort __MSGID__ = 21684;

        public const uint __VHASH__ = 1539504775u;

        public ushort auction_event;

        public AuctionPetData auction_pet_data;

        public NotifyAuctionPetChange()
        {
        }

        /// <summary>
        /// Each struct-typed entry carries its Type after the field name. Renaming a field leaves
        /// its name string here stale.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)12, "auction_event", (byte)102, "auction_pet_data", typeof(global::TELNERIO.Common.AuctionDef.AuctionPetData)
        };

        public override ushort messageID()
        {
            return 21684;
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
