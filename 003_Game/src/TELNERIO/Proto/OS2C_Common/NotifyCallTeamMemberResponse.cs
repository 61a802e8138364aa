/*
 * Defines message 19884 with an agreement flag and a mate's name. The metadata lists both fields
 * in declaration order, each after its byte code.
 */
namespace TELNERIO.Proto.OS2C_Common {
public class NotifyCallTeamMemberResponse : PKit.Message {
  public const ushort __MSGID__ = 19884;
  public const uint __VHASH__ = 158894083;

  public bool is_agree;
  public string mate_name;

  public NotifyCallTeamMemberResponse() {
  }

  public static readonly object[] __META__ = new object[] {(byte)1,"is_agree",(byte)31,"mate_name"};
  public override ushort messageID() { return 19884; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
