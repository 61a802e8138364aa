/*
 * Defines reply 20980 with one UInt64 mail ID. Its layout is identical to ReplyTakeGift's, and the
 * message ID 20980 is what tells them apart.
 */
using System;
namespace TELNERIO.Proto.OS2C_MAIL {
public class ReplyTakeMoney : PKit.Message {
  public const ushort __MSGID__ = 20980;
  public const uint __VHASH__ = 261868812;

  public UInt64 mail_id;

  public ReplyTakeMoney() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"mail_id"};
  public override ushort messageID() { return 20980; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
