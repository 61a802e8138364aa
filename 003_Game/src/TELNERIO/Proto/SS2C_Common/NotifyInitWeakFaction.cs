/*
 * Message 6234 carrying which faction is weak plus two unsigned liveness totals.
 * NotifyWeakFactionChange (6235) has the identical field list under a different ID and hash.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知弱势阵营数据 */
public class NotifyInitWeakFaction : PKit.Message {
    public int weak_faction;
    public uint evil_faction_liveness;
    public uint justice_faction_liveness;

    public NotifyInitWeakFaction() {
    }

    public const ushort __MSGID__ = 6234;
    public override ushort messageID() {
         return 6234;
    }

    public static readonly object[] __META__ = new object[]{(byte)13, "weak_faction", (byte)14, "evil_faction_liveness", (byte)14, "justice_faction_liveness"};
    public const uint __VHASH__ = 224486116;
    public override uint versionHash() {
         return 224486116;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
