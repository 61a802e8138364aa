/*
 * Defines message 32052, which carries one string named tenet listed alone in the metadata. Unlike
 * NotifyModBulletin, it has no role ID.
 */
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyModTenet : PKit.Message {
  public const ushort __MSGID__ = 32052;
  public const uint __VHASH__ = 3509400185;

  public string tenet;

  public NotifyModTenet() {
  }

  public static readonly object[] __META__ = new object[] {(byte)31,"tenet"};
  public override ushort messageID() { return 32052; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
