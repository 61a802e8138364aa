/*
 * Message 6244 whose sole field is a ushort result_code, laid out exactly like message 6245 but
 * with its own ID and version hash.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 购买魔界地图进入次数 */
public class ReplyBuyEnterEvilMapCount : PKit.Message {
    public ushort result_code;

    public ReplyBuyEnterEvilMapCount() {
    }

    public const ushort __MSGID__ = 6244;
    public override ushort messageID() {
         return 6244;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "result_code"};
    public const uint __VHASH__ = 3342175000;
    public override uint versionHash() {
         return 3342175000;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
