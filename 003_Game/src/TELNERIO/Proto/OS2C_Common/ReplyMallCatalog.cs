/*
 * Message 19857 pairs a ushort result_code with one MallCatalogData. ReplyMallPageData (19858) has
 * the same shape with MallPageData instead.
 */
using PKit;
using TELNERIO.Common.MallDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyMallCatalog : Message
    {
        public const ushort __MSGID__ = 19857;

        public const uint __VHASH__ = 3785492575u;

        public ushort result_code; //0：成功；1：错误的渠道。无环境信息

        /// <summary>
        /// Null until assigned. The class does not tie its presence to result_code.
        /// </summary>
        public MallCatalogData mall_catalog_data;

        public ReplyMallCatalog()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "result_code", (byte)102, "mall_catalog_data", typeof(global::TELNERIO.Common.MallDef.MallCatalogData)
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__, so keep both equal.
            return 19857;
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
