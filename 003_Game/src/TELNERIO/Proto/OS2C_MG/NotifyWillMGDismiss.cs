/*
 * Defines message 32058 with no fields. Its empty metadata array leaves the message ID and the
 * version hash as its only content.
 */
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyWillMGDismiss : PKit.Message {
  public const ushort __MSGID__ = 32058;
  public const uint __VHASH__ = 3703165302;

  public NotifyWillMGDismiss() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 32058; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
