/*
 * Message 6225 carrying a family member type and a 64-bit host role ID. metaData exposes the field
 * list held in __META__.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 家族召唤召唤 */
public class NotifyCallFamilyMember : PKit.Message {
    public ushort family_member_type;
    public ulong host_role_id;

    public NotifyCallFamilyMember() {
    }

    public const ushort __MSGID__ = 6225;
    public override ushort messageID() {
         return 6225;
    }

    /// <summary>
    /// Each entry is a code followed by a field name, in the same order as the field declarations,
    /// so the two must stay in step when fields are added or reordered.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)16, "host_role_id"};
    public const uint __VHASH__ = 3788858172;
    public override uint versionHash() {
         return 3788858172;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
