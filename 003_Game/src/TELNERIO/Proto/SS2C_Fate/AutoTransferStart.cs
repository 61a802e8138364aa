/*
 * An empty message with ID 32201 and no fields. The same class name and hash appear in
 * SS2C_GodWeapon under ID 3850.
 */
namespace TELNERIO.Proto.SS2C_Fate {
public class AutoTransferStart : PKit.Message {
    public AutoTransferStart() {
    }

    public const ushort __MSGID__ = 32201;
    public override ushort messageID() {
         return 32201;
    }

    public static readonly object[] __META__ = new object[]{};
    public const uint __VHASH__ = 2589779283;
    public override uint versionHash() {
         return 2589779283;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
