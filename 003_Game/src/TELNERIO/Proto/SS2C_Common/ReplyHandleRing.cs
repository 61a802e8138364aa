/*
 * Message 6239 returning an op_type identifying the ring operation and its result_code. It is
 * shaped like ReplyHandleSeal but carries a different ID and hash.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知圣魂操作结果 */
public class ReplyHandleRing : PKit.Message {
    public ushort op_type;
    public ushort result_code;

    public ReplyHandleRing() {
    }

    public const ushort __MSGID__ = 6239;
    public override ushort messageID() {
         return 6239;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "op_type", (byte)12, "result_code"};
    public const uint __VHASH__ = 2661363258;
    public override uint versionHash() {
         return 2661363258;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
