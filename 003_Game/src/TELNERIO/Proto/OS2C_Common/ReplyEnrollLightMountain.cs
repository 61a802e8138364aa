/*
 * Defines message 19880, which holds one ushort result code listed alone in the metadata.
 * messageID returns the literal 19880, which must match __MSGID__.
 */
namespace TELNERIO.Proto.OS2C_Common {
public class ReplyEnrollLightMountain : PKit.Message {
  public const ushort __MSGID__ = 19880;
  public const uint __VHASH__ = 147497041;

  public ushort result_code;

  public ReplyEnrollLightMountain() {
  }

  public static readonly object[] __META__ = new object[] {(byte)12,"result_code"};
  public override ushort messageID() { return 19880; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
