/*
 * Message 6231 returning a family member type and a result_code, both ushort, for a family gift
 * claim.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 回复领取家族礼包的结果 */
public class ReplyTakeFamilyGift : PKit.Message {
    public ushort family_member_type;
    public ushort result_code;

    public ReplyTakeFamilyGift() {
    }

    public const ushort __MSGID__ = 6231;
    public override ushort messageID() {
         return 6231;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)12, "result_code"};
    public const uint __VHASH__ = 519976109;
    public override uint versionHash() {
         return 519976109;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
