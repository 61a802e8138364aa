/*
 * Defines message 32070, which carries one UInt64 applicant ID listed alone in the metadata after
 * its byte code. messageID repeats 32070 as a literal.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyDeleteJoinApplication : PKit.Message {
  public const ushort __MSGID__ = 32070;
  public const uint __VHASH__ = 3718849125;

  public UInt64 applicant_id;

  public NotifyDeleteJoinApplication() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"applicant_id"};
  public override ushort messageID() { return 32070; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
