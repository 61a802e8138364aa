/*
 * An empty server-to-client message whose identity is just ID 6250 and its version hash, since
 * __META__ lists no fields.
 */
namespace TELNERIO.Proto.SS2C_Common {
public class AutoTransferEnd : PKit.Message {
    public AutoTransferEnd() {
    }

    public const ushort __MSGID__ = 6250;
    public override ushort messageID() {
         return 6250;
    }

    public static readonly object[] __META__ = new object[]{};
    /// <summary>
    /// This is the same hash as SS2C_Fate.AutoTransferEnd, though the IDs differ, so only the ID
    /// tells the two apart.
    /// </summary>
    public const uint __VHASH__ = 2296468483;
    public override uint versionHash() {
         return 2296468483;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
