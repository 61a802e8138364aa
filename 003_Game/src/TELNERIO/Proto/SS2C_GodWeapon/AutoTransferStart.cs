/*
 * An empty message with ID 3850 that shares its version hash with SS2C_Fate.AutoTransferStart
 * (32201). Code handling both must go by ID or namespace, not by hash.
 */
namespace TELNERIO.Proto.SS2C_GodWeapon {
public class AutoTransferStart : PKit.Message {
    public AutoTransferStart() {
    }

    public const ushort __MSGID__ = 3850;
    public override ushort messageID() {
         return 3850;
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
