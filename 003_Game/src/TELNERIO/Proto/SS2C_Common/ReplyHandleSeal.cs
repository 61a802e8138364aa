/*
 * Message 6233 returning an op_type and a result_code for a seal operation. It has the same
 * two-field layout as ReplyHandleRing (6239).
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知封印操作结果 */
public class ReplyHandleSeal : PKit.Message {
    public ushort op_type;
    public ushort result_code;

    public ReplyHandleSeal() {
    }

    public const ushort __MSGID__ = 6233;
    public override ushort messageID() {
         return 6233;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "op_type", (byte)12, "result_code"};
    public const uint __VHASH__ = 4011951369;
    public override uint versionHash() {
         return 4011951369;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
