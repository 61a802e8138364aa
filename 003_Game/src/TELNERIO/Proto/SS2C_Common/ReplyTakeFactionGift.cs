/*
 * Message 6249 holding just a ushort result_code. Unlike ReplyTakeFamilyGift (6231), it names no
 * family member type.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 回复领取阵营礼包的结果 */
public class ReplyTakeFactionGift : PKit.Message {
    public ushort result_code;

    public ReplyTakeFactionGift() {
    }

    public const ushort __MSGID__ = 6249;
    public override ushort messageID() {
         return 6249;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "result_code"};
    public const uint __VHASH__ = 1854453222;
    public override uint versionHash() {
         return 1854453222;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
