/*
 * Message 20827 returns a version id, the last deal price and two lists of EntrustRecordForView,
 * buy first and sell second. Both lists share one element type, and the metadata names each list
 * separately.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.CurrencyExchangeDef;

namespace TELNERIO.Proto.OS2C_CE
{
    public class ReplyViewEntrustRecordList : Message
    {
        public const ushort __MSGID__ = 20827;

        public const uint __VHASH__ = 151260628u;

        public uint version_id;

        /// <summary>
        /// A signed int, so the type alone allows a negative price.
        /// </summary>
        public int last_deal_price;

        /// <summary>
        /// Both lists are null until assigned, because the constructor initializes nothing.
        /// </summary>
        public List<EntrustRecordForView> buy_list;

        public List<EntrustRecordForView> sell_list;

        public ReplyViewEntrustRecordList()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)14, "version_id", (byte)13, "last_deal_price", (byte)111, (byte)102, "buy_list", typeof(global::TELNERIO.Common.CurrencyExchangeDef.EntrustRecordForView), (byte)111, (byte)102, "sell_list", typeof(global::TELNERIO.Common.CurrencyExchangeDef.EntrustRecordForView)
        };

        public override ushort messageID()
        {
            return 20827;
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
