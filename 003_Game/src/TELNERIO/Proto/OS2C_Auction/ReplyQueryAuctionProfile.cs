/*
 * Message 21678 returns an AuctionQueryRule, a list of AuctionProfile entries and an is_finished
 * flag. The metadata lists rule, datum and is_finished in that order.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.AuctionDef;

namespace TELNERIO.Proto.OS2C_Auction
{
    public class ReplyQueryAuctionProfile : Message
    {
        public const ushort __MSGID__ = 21678;

        public const uint __VHASH__ = 3744078057u;

        public AuctionQueryRule rule;

        /// <summary>
        /// Null until assigned. The empty constructor leaves every field at its default.
        /// </summary>
        public List<AuctionProfile> datum;

        public bool is_finished;

        public ReplyQueryAuctionProfile()
        {
        }

        /// <summary>
        /// rule is a single struct and datum is a list, which is why datum has the extra leading
        /// tag.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)102, "rule", typeof(global::TELNERIO.Common.AuctionDef.AuctionQueryRule), (byte)111, (byte)102, "datum", typeof(global::TELNERIO.Common.AuctionDef.AuctionProfile), (byte)1, "is_finished"
        };

        public override ushort messageID()
        {
            return 21678;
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
