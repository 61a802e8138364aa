/*
 * Message 6230 reporting a single family member: change_member holds that member's data, and
 * is_add tells whether the member was added or removed.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 设置成员变化，服务器->(全体家族)客户端 */
public class NotifyFamilyMemberChange : PKit.Message {
    public ushort family_member_type;
    public TELNERIO.Common.FamilyDef.FamilyMemberData change_member;
    public bool is_add;

    public NotifyFamilyMemberChange() {
    }

    public const ushort __MSGID__ = 6230;
    public override ushort messageID() {
         return 6230;
    }

    /// <summary>
    /// A class-typed field is listed as code, name and then its Type, so three fields yield seven
    /// entries: 2 + 3 + 2.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)102, "change_member", typeof(TELNERIO.Common.FamilyDef.FamilyMemberData), (byte)1, "is_add"};
    public const uint __VHASH__ = 2271324560;
    public override uint versionHash() {
         return 2271324560;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
