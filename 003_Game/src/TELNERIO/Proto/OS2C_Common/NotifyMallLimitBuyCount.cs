/*
 * Message 19867 carries a list of MallLimitItemBuyCount. Message 19868 has the same single field
 * and element type, so only the ID and version hash separate the two.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.MallDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyMallLimitBuyCount : Message
    {
        public const ushort __MSGID__ = 19867;

        public const uint __VHASH__ = 3410825901u;

        public List<MallLimitItemBuyCount> datum;

        public NotifyMallLimitBuyCount()
        {
        }

        /// <summary>
        /// Same array contents as NotifyMallLimitBuyCountChange. Editing one does not update the
        /// other.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "datum", typeof(global::TELNERIO.Common.MallDef.MallLimitItemBuyCount)
        };

        public override ushort messageID()
        {
            return 19867;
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
