/*
 * Message 6222 carrying the target role's 64-bit ID and name with a result_code, for one family
 * member type.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 回复邀请加入家族的结果 */
public class ReplyInviteJoinFamily : PKit.Message {
    public ushort family_member_type;
    public ulong tar_role_id;
    public string tar_role_name;
    public ushort result_code;

    public ReplyInviteJoinFamily() {
    }

    public const ushort __MSGID__ = 6222;
    public override ushort messageID() {
         return 6222;
    }

    /// <summary>
    /// result_code follows the target's ID and name in both the field list and these entries, so
    /// the two orders must match.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)16, "tar_role_id", (byte)31, "tar_role_name", (byte)12, "result_code"};
    public const uint __VHASH__ = 2780444362;
    public override uint versionHash() {
         return 2780444362;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
