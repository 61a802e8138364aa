/*
 * Defines a message with ID 19882 and no fields. Its empty metadata array means no payload fields
 * go with its ID and version hash.
 */
namespace TELNERIO.Proto.OS2C_Common {
public class NotifyCloseTreasureHuntUI : PKit.Message {
  public const ushort __MSGID__ = 19882;
  public const uint __VHASH__ = 957494873;

  public NotifyCloseTreasureHuntUI() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 19882; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
