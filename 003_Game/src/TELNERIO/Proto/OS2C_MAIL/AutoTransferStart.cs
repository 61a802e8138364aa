/*
 * Defines message 20975 with no fields. Only its message ID differs from the same-named classes in
 * the Friend and MG namespaces.
 */
namespace TELNERIO.Proto.OS2C_MAIL {
public class AutoTransferStart : PKit.Message {
  public const ushort __MSGID__ = 20975;
  public const uint __VHASH__ = 2589779283;

  public AutoTransferStart() {
  }

  public static readonly object[] __META__ = new object[] {};
  public override ushort messageID() { return 20975; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
