/*
 * Defines reply 20981, which carries a mail ID and a UInt16 item slot ID. It has the same shape as
 * ReplyTakePet apart from the name of the slot field.
 */
using System;
namespace TELNERIO.Proto.OS2C_MAIL {
public class ReplyTakeItem : PKit.Message {
  public const ushort __MSGID__ = 20981;
  public const uint __VHASH__ = 1096610034;

  public UInt64 mail_id;
  public UInt16 mail_item_slot_id;

  public ReplyTakeItem() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"mail_id",(byte)12,"mail_item_slot_id"};
  public override ushort messageID() { return 20981; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
