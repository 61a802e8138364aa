/*
 * Message 6226 holding the host role ID that issued the call, whether the answer was agree, and a
 * ushort result_code, for one family member type.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 回复应答家族召唤的结果 */
public class ReplyAnswerCallFamilyMember : PKit.Message {
    public ushort family_member_type;
    public ulong host_role_id;
    public bool is_agree;
    public ushort result_code;

    public ReplyAnswerCallFamilyMember() {
    }

    public const ushort __MSGID__ = 6226;
    public override ushort messageID() {
         return 6226;
    }

    /// <summary>
    /// Four plain fields give eight entries. Their order (type, host, agree, code) matches the
    /// declaration order above.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)16, "host_role_id", (byte)1, "is_agree", (byte)12, "result_code"};
    public const uint __VHASH__ = 3683767557;
    public override uint versionHash() {
         return 3683767557;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
