/*
 * Message 19862 returns a list of WorldActivityTime structs. NotifyWorldActivityList (19854)
 * carries WorldActivityDataForC from the same namespace instead.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.WorldActivityDef;

namespace TELNERIO.Proto.OS2C_Common
{
    /**
     * 世界活动可参加时间
     */
    public class ReplyWorldActivityTime : Message
    {
        public const ushort __MSGID__ = 19862;

        public const uint __VHASH__ = 915478477u;

        /// <summary>
        /// Null until assigned, because the constructor initializes nothing.
        /// </summary>
        public List<WorldActivityTime> world_activity_time_list;

        public ReplyWorldActivityTime()
        {
        }

        /// <summary>
        /// Entry order: the extra leading tag, the element tag, the field name, then the element
        /// type.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "world_activity_time_list", typeof(global::TELNERIO.Common.WorldActivityDef.WorldActivityTime)
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__.
            return 19862;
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
