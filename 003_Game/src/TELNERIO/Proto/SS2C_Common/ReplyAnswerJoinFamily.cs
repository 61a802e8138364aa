/*
 * Message 6223 holding the host role ID and the agree flag together with a result_code and a
 * result_name string.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 回复回答加入家族的结果(服务器->自己) */
public class ReplyAnswerJoinFamily : PKit.Message {
    public ushort family_member_type;
    public ulong host_role_id;
    public bool is_agree;
    public ushort result_code;
    /// <summary>
    /// Last in both the field list and __META__. It is null after the empty constructor until set.
    /// </summary>
    public string result_name;

    public ReplyAnswerJoinFamily() {
    }

    public const ushort __MSGID__ = 6223;
    public override ushort messageID() {
         return 6223;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)16, "host_role_id", (byte)1, "is_agree", (byte)12, "result_code", (byte)31, "result_name"};
    public const uint __VHASH__ = 931332330;
    public override uint versionHash() {
         return 931332330;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
