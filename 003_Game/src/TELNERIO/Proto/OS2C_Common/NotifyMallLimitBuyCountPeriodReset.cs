/*
 * Message 19870 mirrors the daily reset, 19869, field for field: one list of ushort template ids.
 */
using PKit;
using System.Collections.Generic;

namespace TELNERIO.Proto.OS2C_Common
{
    /**
     * 开服周期限量购买重置
     */
    public class NotifyMallLimitBuyCountPeriodReset : Message
    {
        public const ushort __MSGID__ = 19870;

        public const uint __VHASH__ = 4256146269u;

        /// <summary>
        /// The ids are ushort, so template ids above 65535 cannot be sent.
        /// </summary>
        public List<ushort> item_template_id_list; //模版物品ID列表

        public NotifyMallLimitBuyCountPeriodReset()
        {
        }

        /// <summary>
        /// Identical to the daily reset's array.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)12, "item_template_id_list"
        };

        public override ushort messageID()
        {
            return 19870;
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
