/*
 * Message 32211 returning a result_code with the bag's unlocked slot count and expansion count,
 * the same two counters NotifyFateBag sends.
 */
namespace TELNERIO.Proto.SS2C_Fate {
/* 业火扩容 */
public class ReplyExpandFateBag : PKit.Message {
    public ushort result_code;
    public ushort bag_unlock_slot_count;
    public ushort expand_count;

    public ReplyExpandFateBag() {
    }

    public const ushort __MSGID__ = 32211;
    public override ushort messageID() {
         return 32211;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "result_code", (byte)12, "bag_unlock_slot_count", (byte)12, "expand_count"};
    public const uint __VHASH__ = 97590146;
    public override uint versionHash() {
         return 97590146;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
