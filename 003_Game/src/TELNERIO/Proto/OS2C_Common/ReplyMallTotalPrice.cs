/*
 * Message 19864 returns two client flags and a list of MallReplyPriceData. ReplyMallAutoBuy
 * (19865) shares the flag fields, with is_success in place of the list.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.MallDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyMallTotalPrice : Message
    {
        public const ushort __MSGID__ = 19864;

        public const uint __VHASH__ = 3317342397u;

        /// <summary>
        /// Same widths as in ReplyMallAutoBuy: ushort, then ulong.
        /// </summary>
        public ushort client_flag_1;

        public ulong client_flag_2;

        /// <summary>
        /// Null until assigned, because the constructor initializes nothing.
        /// </summary>
        public List<MallReplyPriceData> datum;

        public ReplyMallTotalPrice()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "client_flag_1", (byte)16, "client_flag_2", (byte)111, (byte)102, "datum", typeof(global::TELNERIO.Common.MallDef.MallReplyPriceData)
        };

        public override ushort messageID()
        {
            return 19864;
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
