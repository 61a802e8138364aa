/*
 * Message 6245 holding only a ushort result_code. ReplyBuyEnterEvilMapCount at 6244 has the
 * identical layout under its own hash.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 回购买死灵地图冲的结果 */
public class ReplyBuyEnterBloodMapCount : PKit.Message {
    public ushort result_code;

    public ReplyBuyEnterBloodMapCount() {
    }

    public const ushort __MSGID__ = 6245;
    public override ushort messageID() {
         return 6245;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "result_code"};
    public const uint __VHASH__ = 1011355480;
    public override uint versionHash() {
         return 1011355480;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
