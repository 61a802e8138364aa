/*
 * Defines reply 32059 with no fields and an empty metadata array. It is a sibling of
 * NotifyWillMGDismiss with its own ID and hash.
 */
namespace TELNERIO.Proto.OS2C_MG {
public class ReplyMGDismiss : PKit.Message {
  public const ushort __MSGID__ = 32059;
  public const uint __VHASH__ = 4164640052;

  public ReplyMGDismiss() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 32059; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
