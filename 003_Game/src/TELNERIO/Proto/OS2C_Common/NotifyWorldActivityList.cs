/*
 * Message 19854 carries a list of WorldActivityDataForC. ReplyWorldActivityTime (19862) carries a
 * list of a different struct, WorldActivityTime, from the same namespace.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.WorldActivityDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyWorldActivityList : Message
    {
        public const ushort __MSGID__ = 19854;

        public const uint __VHASH__ = 910748103u;

        /// <summary>
        /// Null until assigned, because the empty constructor initializes nothing.
        /// </summary>
        public List<WorldActivityDataForC> world_activity_list;

        public NotifyWorldActivityList()
        {
        }

        /// <summary>
        /// The extra leading tag precedes the element tag, the name and the element type.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "world_activity_list", typeof(global::TELNERIO.Common.WorldActivityDef.WorldActivityDataForC)
        };

        public override ushort messageID()
        {
            return 19854;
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
