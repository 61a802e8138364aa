/*
 * An empty message with ID 32213. Its version hash equals that of SS2C_Common.AutoTransferEnd (ID
 * 6250), so only the ID and namespace separate the two.
 */
namespace TELNERIO.Proto.SS2C_Fate {
public class AutoTransferEnd : PKit.Message {
    public AutoTransferEnd() {
    }

    public const ushort __MSGID__ = 32213;
    public override ushort messageID() {
         return 32213;
    }

    public static readonly object[] __META__ = new object[]{};
    public const uint __VHASH__ = 2296468483;
    public override uint versionHash() {
         return 2296468483;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
