/*
 * Defines a message with ID 19879 and no fields. Its empty metadata array means no payload fields
 * go with its ID and version hash.
 */
namespace TELNERIO.Proto.OS2C_Common {
public class NotifyCloseInGameNotice : PKit.Message {
  public const ushort __MSGID__ = 19879;
  public const uint __VHASH__ = 3686325760;

  public NotifyCloseInGameNotice() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 19879; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
