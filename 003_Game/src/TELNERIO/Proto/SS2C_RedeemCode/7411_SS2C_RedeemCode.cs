/*
 * Declares the redeem-code messages, IDs 7411 to 7413: ReplyUseRedeemCode, whose only field is a
 * ushort result code, sits between the field-less AutoTransferStart and AutoTransferEnd. All three
 * follow the literal messageID, versionHash and static __META__ pattern.
 */
namespace TELNERIO.Proto.SS2C_RedeemCode
{
    public class AutoTransferStart : PKit.Message
    {
        public const ushort __MSGID__ = 7411;

        /// <summary>
        /// Shared with every AutoTransferStart in the other namespaces; messageID, 7411 here, is
        /// what differs.
        /// </summary>
        public const uint __VHASH__ = 2589779283;


        public AutoTransferStart()
        {
        }
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  7411;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    public class ReplyUseRedeemCode : PKit.Message
    {
        public const ushort __MSGID__ = 7412;

        public const uint __VHASH__ = 1715291008;

        public ushort result_code; // 结果码


        public ReplyUseRedeemCode()
        {
        }
        /// <summary>
        /// One ushort field, so the table is a single code-12 pair.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"result_code" 
        };

        public override ushort messageID()
        {
             return  7412;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// Ends this namespace's range at 7413. Its __VHASH__ and empty table match the same-named
    /// classes elsewhere, so only the ID separates them.
    /// </summary>
    public class AutoTransferEnd : PKit.Message
    {
        public const ushort __MSGID__ = 7413;

        public const uint __VHASH__ = 2296468483;


        public AutoTransferEnd()
        {
        }
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  7413;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

} //end namespace
