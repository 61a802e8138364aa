/*
 * Defines message 20976 with two UInt16 counts, unread_mails_num and total_num. The metadata lists
 * both in that order, each after the same byte code.
 */
using System;
namespace TELNERIO.Proto.OS2C_MAIL {
public class NotifyUnreadMails : PKit.Message {
  public const ushort __MSGID__ = 20976;
  public const uint __VHASH__ = 3540088498;

  public UInt16 unread_mails_num;
  public UInt16 total_num;

  public NotifyUnreadMails() {
  }

  public static readonly object[] __META__ = new object[] {(byte)12,"unread_mails_num",(byte)12,"total_num"};
  public override ushort messageID() { return 20976; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
