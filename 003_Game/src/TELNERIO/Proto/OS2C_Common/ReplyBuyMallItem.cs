/*
 * Message 19859 carries a single ushort result_code, and its metadata array has just that one
 * entry.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyBuyMallItem : Message
    {
        public const ushort __MSGID__ = 19859;

        public const uint __VHASH__ = 227335556u;

        /// <summary>
        /// ReplyMallCatalog and ReplyMallPageData use codes 0 and 1 with the same meaning as here.
        /// </summary>
        public ushort result_code; //0: success; 1：错误的渠道。无环境信息; 2:货币不足

        public ReplyBuyMallItem()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "result_code"
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__, so edit both together.
            return 19859;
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
