/*
 * Defines message 20985 with no fields and an empty metadata array. It shares its version hash
 * with the other AutoTransferEnd classes.
 */
namespace TELNERIO.Proto.OS2C_MAIL {
public class AutoTransferEnd : PKit.Message {
  public const ushort __MSGID__ = 20985;
  public const uint __VHASH__ = 2296468483;

  public AutoTransferEnd() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 20985; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
