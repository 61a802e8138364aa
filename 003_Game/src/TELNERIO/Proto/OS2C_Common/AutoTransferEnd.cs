/*
 * Defines a message with ID 19885 and no fields. Its metadata array is empty, so the ID and the
 * version hash are all it has.
 */
namespace TELNERIO.Proto.OS2C_Common {
public class AutoTransferEnd : PKit.Message {
  public const ushort __MSGID__ = 19885;
  public const uint __VHASH__ = 2296468483;

  public AutoTransferEnd() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 19885; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
