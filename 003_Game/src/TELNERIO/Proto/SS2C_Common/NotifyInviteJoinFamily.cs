/*
 * Message 6221 identifying an inviting host by a 64-bit role ID and by name, for one family member
 * type.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 被邀请加入家族 */
public class NotifyInviteJoinFamily : PKit.Message {
    public ushort family_member_type;
    public ulong host_role_id;
    /// <summary>
    /// The only reference-typed field, so a message built with the empty constructor leaves it
    /// null.
    /// </summary>
    public string host_role_name;

    public NotifyInviteJoinFamily() {
    }

    public const ushort __MSGID__ = 6221;
    public override ushort messageID() {
         return 6221;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)16, "host_role_id", (byte)31, "host_role_name"};
    public const uint __VHASH__ = 2665534872;
    public override uint versionHash() {
         return 2665534872;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
