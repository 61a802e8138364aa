/*
 * Fieldless message 19877. NotifyStartTreasureHuntActivity (19876) carries start and finish times,
 * while this one carries nothing beyond its ID.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    /**
     * 寻宝活跃关闭广播
     */
    public class NotifyCloseTreasureHuntActivity : Message
    {
        public const ushort __MSGID__ = 19877;

        public const uint __VHASH__ = 2583530972u;

        public NotifyCloseTreasureHuntActivity()
        {
        }

        public static readonly object[] __META__ = new object[] {
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__, so change both together.
            return 19877;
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
