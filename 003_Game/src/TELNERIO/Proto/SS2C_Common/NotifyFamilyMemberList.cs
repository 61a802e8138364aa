/*
 * Message 6227 delivering the whole client-side family data object together with a ushort
 * family_event value.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知所有可能有关事件 */
public class NotifyFamilyMemberList : PKit.Message {
    public TELNERIO.Common.FamilyDef.FamilyDataClient family_data;
    public ushort family_event;

    public NotifyFamilyMemberList() {
    }

    public const ushort __MSGID__ = 6227;
    public override ushort messageID() {
         return 6227;
    }

    /// <summary>
    /// The class entry comes first because family_data is declared first, and its typeof entry
    /// names the class of that field.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)102, "family_data", typeof(TELNERIO.Common.FamilyDef.FamilyDataClient), (byte)12, "family_event"};
    public const uint __VHASH__ = 2219998572;
    public override uint versionHash() {
         return 2219998572;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
