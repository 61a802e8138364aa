/*
 * Defines message 20150 with no fields. The same class name and version hash appear under the MAIL
 * and MG namespaces with different message IDs.
 */
namespace TELNERIO.Proto.OS2C_Friend {
public class AutoTransferStart : PKit.Message {
  public const ushort __MSGID__ = 20150;
  public const uint __VHASH__ = 2589779283;

  public AutoTransferStart() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 20150; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
