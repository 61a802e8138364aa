/*
 * Defines message 32056, which carries a role ID and a name. The metadata lists the ID first and
 * then the name, matching the field order.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyMGNewLeader : PKit.Message {
  public const ushort __MSGID__ = 32056;
  public const uint __VHASH__ = 132635202;

  public UInt64 role_id;
  public string name;

  public NotifyMGNewLeader() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"role_id",(byte)31,"name"};
  public override ushort messageID() { return 32056; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
