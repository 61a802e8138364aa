/*
 * Defines reply 32060 with an MG ID and a cancel flag. The same flag name appears in
 * NotifyMGJoinApplication, which pairs it with a struct.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class ReplytMGJoin : PKit.Message {
  public const ushort __MSGID__ = 32060;
  public const uint __VHASH__ = 1566010119;

  public UInt64 mg_id;
  public bool is_cancel;

  public ReplytMGJoin() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"mg_id",(byte)1,"is_cancel"};
  public override ushort messageID() { return 32060; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
