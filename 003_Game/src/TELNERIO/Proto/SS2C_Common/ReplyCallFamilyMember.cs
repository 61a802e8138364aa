/*
 * Message 6224 carrying a result_code and a result_name string for one family member type.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 回复召唤家族成员结果 */
public class ReplyCallFamilyMember : PKit.Message {
    public ushort family_member_type;
    public ushort result_code;
    /// <summary>
    /// The only reference field, so it stays null unless the sender sets it.
    /// </summary>
    public string result_name;

    public ReplyCallFamilyMember() {
    }

    public const ushort __MSGID__ = 6224;
    public override ushort messageID() {
         return 6224;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)12, "result_code", (byte)31, "result_name"};
    public const uint __VHASH__ = 388905654;
    public override uint versionHash() {
         return 388905654;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
