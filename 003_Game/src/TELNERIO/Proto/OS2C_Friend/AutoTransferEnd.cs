/*
 * Defines message 20159 with no fields. Its version hash matches the AutoTransferEnd classes in
 * the Common and MAIL namespaces, while its message ID differs.
 */
namespace TELNERIO.Proto.OS2C_Friend {
public class AutoTransferEnd : PKit.Message {
  public const ushort __MSGID__ = 20159;
  public const uint __VHASH__ = 2296468483;

  public AutoTransferEnd() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 20159; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
