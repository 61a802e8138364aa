/*
 * Message 32206 returning a result_code with the source and destination global indices. Both
 * indices are ushort, like those in ReplySellFate and NotifyComposeFateResult.
 */
namespace TELNERIO.Proto.SS2C_Fate {
/* 装备业火 */
public class ReplyEquipFate : PKit.Message {
    public ushort result_code;
    public ushort src_global_idx;
    public ushort dst_global_idx;

    public ReplyEquipFate() {
    }

    public const ushort __MSGID__ = 32206;
    public override ushort messageID() {
         return 32206;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "result_code", (byte)12, "src_global_idx", (byte)12, "dst_global_idx"};
    public const uint __VHASH__ = 4146536729;
    public override uint versionHash() {
         return 4146536729;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
