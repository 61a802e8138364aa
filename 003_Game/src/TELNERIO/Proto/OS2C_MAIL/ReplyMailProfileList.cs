/*
 * Defines reply 20977 with a list of MailDataProfile from the MailDef namespace. The metadata
 * names the element type through typeof after the field name.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_MAIL {
public class ReplyMailProfileList : PKit.Message {
  public const ushort __MSGID__ = 20977;
  public const uint __VHASH__ = 2263177310;

  public List<TELNERIO.Common.MailDef.MailDataProfile> mail_profile_list;

  public ReplyMailProfileList() {
  }

  public static readonly object[] __META__ = new object[] {(byte)111,(byte)102,"mail_profile_list",typeof(TELNERIO.Common.MailDef.MailDataProfile)};
  public override ushort messageID() { return 20977; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
