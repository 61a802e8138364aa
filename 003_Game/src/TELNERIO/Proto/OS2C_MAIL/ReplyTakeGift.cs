/*
 * Defines reply 20983, which carries only a UInt64 mail ID. Its metadata matches ReplyTakeMoney's
 * exactly, so only the message ID and the hash tell them apart.
 */
using System;
namespace TELNERIO.Proto.OS2C_MAIL {
public class ReplyTakeGift : PKit.Message {
  public const ushort __MSGID__ = 20983;
  public const uint __VHASH__ = 955553208;

  public UInt64 mail_id;

  public ReplyTakeGift() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"mail_id"};
  public override ushort messageID() { return 20983; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
