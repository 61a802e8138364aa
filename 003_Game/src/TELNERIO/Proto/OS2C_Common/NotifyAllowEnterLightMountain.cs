/*
 * Defines a message with ID 19881 and no fields. Its metadata array is empty, so the ID and the
 * version hash are all that identify it.
 */
namespace TELNERIO.Proto.OS2C_Common {
public class NotifyAllowEnterLightMountain : PKit.Message {
  public const ushort __MSGID__ = 19881;
  public const uint __VHASH__ = 1717593492;

  public NotifyAllowEnterLightMountain() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 19881; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
