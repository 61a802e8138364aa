using PKit;

namespace TELNERIO.Proto.OS2C_Auction
{
    /// <summary>
    /// Reply to giving a pet to auction. The result codes are not contiguous, so match them exactly
    /// rather than by range.
    /// </summary>
    public class ReplyGivePetAuction : Message
    {
        public const ushort __MSGID__ = 21677;

        public const uint __VHASH__ = 2855450783u;

        public ushort result_code; //0x0:sucess; 0x7:sl not enough; 0x4:exceed max allow giving;0x3 exceed rarerank; 0x12 exist bid pet

        public ulong pet_inst_id; //effective when result_code == 0

        public ReplyGivePetAuction()
        {
        }

        /// <summary>
        /// Tag 16 pairs with ulong fields, as in pet_inst_id.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)12, "result_code", (byte)16, "pet_inst_id"
        };

        public override ushort messageID()
        {
            return 21677;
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
