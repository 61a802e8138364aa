/*
 * Defines reply 20984, which reports the result of taking everything from one mail: the mail ID, a
 * flag for money and smoney, separate lists of TakeExtResult for items and pets, and a gift flag.
 */
using System;
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_MAIL {
public class ReplyTakeAllExt : PKit.Message {
  public const ushort __MSGID__ = 20984;
  public const uint __VHASH__ = 3601912961;

  public UInt64 mail_id;
  public bool is_success_money_and_smoney;
  public List<TELNERIO.Common.MailDef.TakeExtResult> items_rlt;
  public List<TELNERIO.Common.MailDef.TakeExtResult> pets_rlt;
  public bool is_success_gift;

  public ReplyTakeAllExt() {
  }

  /// <summary>
  /// These five fields yield fourteen entries: two each for the ID and the two flags, and four for
  /// each TakeExtResult list.
  /// </summary>
  public static readonly object[] __META__ = new object[] {(byte)16,"mail_id",(byte)1,"is_success_money_and_smoney",(byte)111,(byte)102,"items_rlt",typeof(TELNERIO.Common.MailDef.TakeExtResult),(byte)111,(byte)102,"pets_rlt",typeof(TELNERIO.Common.MailDef.TakeExtResult),(byte)1,"is_success_gift"};
  public override ushort messageID() { return 20984; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
