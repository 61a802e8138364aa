/*
 * Message 19866 carries one list of MallBuyLimitItem. The neighbouring messages 19867 and 19868
 * carry lists of a different element type, MallLimitItemBuyCount.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.MallDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyMallLimitBuy : Message
    {
        public const ushort __MSGID__ = 19866;

        public const uint __VHASH__ = 749830917u;

        /// <summary>
        /// Null until assigned, because the constructor initializes nothing.
        /// </summary>
        public List<MallBuyLimitItem> datum;

        public NotifyMallLimitBuy()
        {
        }

        /// <summary>
        /// The element type follows the name, after the list's extra leading tag.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "datum", typeof(global::TELNERIO.Common.MallDef.MallBuyLimitItem)
        };

        public override ushort messageID()
        {
            return 19866;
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
