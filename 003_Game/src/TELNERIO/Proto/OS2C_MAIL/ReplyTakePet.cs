/*
 * Defines reply 20982 with a mail ID and a UInt16 pet slot ID, listed in the metadata in that
 * order, each after its byte code.
 */
using System;
namespace TELNERIO.Proto.OS2C_MAIL {
public class ReplyTakePet : PKit.Message {
  public const ushort __MSGID__ = 20982;
  public const uint __VHASH__ = 650548140;

  public UInt64 mail_id;
  public UInt16 mail_pet_slot_id;

  public ReplyTakePet() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"mail_id",(byte)12,"mail_pet_slot_id"};
  public override ushort messageID() { return 20982; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
