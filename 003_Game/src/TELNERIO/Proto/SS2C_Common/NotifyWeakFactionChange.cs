/*
 * Message 6235 with the same three fields, in the same order, as NotifyInitWeakFaction (6234).
 * Only the separate ID and hash distinguish an initial state from a later change.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知弱势阵营变化 */
public class NotifyWeakFactionChange : PKit.Message {
    public int weak_faction;
    public uint evil_faction_liveness;
    public uint justice_faction_liveness;

    public NotifyWeakFactionChange() {
    }

    public const ushort __MSGID__ = 6235;
    public override ushort messageID() {
         return 6235;
    }

    public static readonly object[] __META__ = new object[]{(byte)13, "weak_faction", (byte)14, "evil_faction_liveness", (byte)14, "justice_faction_liveness"};
    public const uint __VHASH__ = 3325968458;
    public override uint versionHash() {
         return 3325968458;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
