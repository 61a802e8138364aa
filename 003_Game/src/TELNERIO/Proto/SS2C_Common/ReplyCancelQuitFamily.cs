/*
 * Message 6220 carrying a family member type and a result_code, both ushort, so __META__ holds
 * just two code-name pairs.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 回复解散家族的的结果 */
public class ReplyCancelQuitFamily : PKit.Message {
    public ushort family_member_type;
    public ushort result_code;

    public ReplyCancelQuitFamily() {
    }

    public const ushort __MSGID__ = 6220;
    public override ushort messageID() {
         return 6220;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)12, "result_code"};
    public const uint __VHASH__ = 2638701782;
    public override uint versionHash() {
         return 2638701782;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
