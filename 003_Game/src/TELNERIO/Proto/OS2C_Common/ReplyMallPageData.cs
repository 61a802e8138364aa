/*
 * Message 19858 pairs a ushort result_code with one MallPageData, mirroring ReplyMallCatalog's
 * layout of code first and struct second.
 */
using PKit;
using TELNERIO.Common.MallDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyMallPageData : Message
    {
        public const ushort __MSGID__ = 19858;

        public const uint __VHASH__ = 3208734925u;

        public ushort result_code; //0: success; 1：错误的渠道。无环境信息

        public MallPageData mall_page_data;

        public ReplyMallPageData()
        {
        }

        /// <summary>
        /// The struct entry carries its Type after the name; the ushort entry does not.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)12, "result_code", (byte)102, "mall_page_data", typeof(global::TELNERIO.Common.MallDef.MallPageData)
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__, so keep both equal.
            return 19858;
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
