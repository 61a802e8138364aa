/*
 * Defines message 20979, which carries a list of UInt64 values named del_mail_list. Its metadata
 * puts the list's extra leading byte code before the element's byte code.
 */
using System;
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_MAIL {
public class NotifyDelMail : PKit.Message {
  public const ushort __MSGID__ = 20979;
  public const uint __VHASH__ = 680494561;

  public List<UInt64> del_mail_list;

  public NotifyDelMail() {
  }

  public static readonly object[] __META__ = new object[] {(byte)111,(byte)16,"del_mail_list"};
  public override ushort messageID() { return 20979; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
