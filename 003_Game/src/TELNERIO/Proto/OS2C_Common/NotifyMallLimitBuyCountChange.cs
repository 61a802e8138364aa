/*
 * Message 19868 has exactly the shape of 19867, a single datum list of MallLimitItemBuyCount, but
 * its own ID and version hash.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.MallDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyMallLimitBuyCountChange : Message
    {
        public const ushort __MSGID__ = 19868;

        public const uint __VHASH__ = 313345596u;

        /// <summary>
        /// Null until assigned. The list may hold any number of entries, including none.
        /// </summary>
        public List<MallLimitItemBuyCount> datum;

        public NotifyMallLimitBuyCountChange()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "datum", typeof(global::TELNERIO.Common.MallDef.MallLimitItemBuyCount)
        };

        public override ushort messageID()
        {
            // Literal value that must be kept equal to __MSGID__.
            return 19868;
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
