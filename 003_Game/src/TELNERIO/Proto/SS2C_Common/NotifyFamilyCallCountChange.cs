/*
 * Message 6229 carrying a call count for one family member type. Both are ushort, so the count can
 * range from 0 to 65535.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知家族召唤次数数量改变 */
public class NotifyFamilyCallCountChange : PKit.Message {
    public ushort family_member_type;
    public ushort call_count;

    public NotifyFamilyCallCountChange() {
    }

    /// <summary>
    /// messageID() repeats this literal rather than reading the constant, so a change to the ID
    /// must be made in both places.
    /// </summary>
    public const ushort __MSGID__ = 6229;
    public override ushort messageID() {
         return 6229;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)12, "call_count"};
    public const uint __VHASH__ = 942780968;
    public override uint versionHash() {
         return 942780968;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
