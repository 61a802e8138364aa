/*
 * Defines reply 20978, which carries one MailDetailData struct. Its metadata entry is a byte code,
 * the field name and a typeof for the struct type.
 */
namespace TELNERIO.Proto.OS2C_MAIL {
public class ReplyReadMail : PKit.Message {
  public const ushort __MSGID__ = 20978;
  public const uint __VHASH__ = 4063583316;

  public TELNERIO.Common.MailDef.MailDetailData mail_data;

  public ReplyReadMail() {
  }

  public static readonly object[] __META__ = new object[] {(byte)102,"mail_data",typeof(TELNERIO.Common.MailDef.MailDetailData)};
  public override ushort messageID() { return 20978; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
