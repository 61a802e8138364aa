/*
 * Message 19876 carries uint start and finish times. The matching close notice, 19877, carries no
 * fields.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    /**
     * 寻宝活动广播
     */
    public class NotifyStartTreasureHuntActivity : Message
    {
        public const ushort __MSGID__ = 19876;

        public const uint __VHASH__ = 1965685817u;

        /// <summary>
        /// The same pair of uint fields, in the same order, as NotifySendInGameNotice's start_time
        /// and finish_time.
        /// </summary>
        public uint start_time;

        public uint finish_time;

        public NotifyStartTreasureHuntActivity()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)14, "start_time", (byte)14, "finish_time"
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__.
            return 19876;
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
