/*
 * Message 20828 returns a list of EntrustRecordProfile, the same struct that
 * NotifyPersonalEntrustRecord (20829) carries singly.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.CurrencyExchangeDef;

namespace TELNERIO.Proto.OS2C_CE
{
    public class ReplyViewPersonalEntrustRecordList : Message
    {
        public const ushort __MSGID__ = 20828;

        public const uint __VHASH__ = 92195765u;

        public List<EntrustRecordProfile> entrust_record_list;

        public ReplyViewPersonalEntrustRecordList()
        {
        }

        /// <summary>
        /// A list entry needs the extra leading tag before the element tag, which single struct
        /// fields such as entrust_record in 20829 do not have.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "entrust_record_list", typeof(global::TELNERIO.Common.CurrencyExchangeDef.EntrustRecordProfile)
        };

        public override ushort messageID()
        {
            return 20828;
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
