/*
 * Message 6228 carrying a family level and a family experience value for a given member type.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知家族等级经验  */
public class NotifyFamilyLevelExpChange : PKit.Message {
    public ushort family_member_type;
    public ushort family_level;
    /// <summary>
    /// Signed int, unlike the ushort level beside it, so it can hold negative values, and __META__
    /// gives it code 13 rather than the 12 used for the ushort fields.
    /// </summary>
    public int family_exp;

    public NotifyFamilyLevelExpChange() {
    }

    public const ushort __MSGID__ = 6228;
    public override ushort messageID() {
         return 6228;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "family_member_type", (byte)12, "family_level", (byte)13, "family_exp"};
    public const uint __VHASH__ = 2963224966;
    public override uint versionHash() {
         return 2963224966;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
