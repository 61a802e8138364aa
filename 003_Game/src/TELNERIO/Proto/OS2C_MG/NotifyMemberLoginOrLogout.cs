/*
 * Defines message 32072 with a role ID, a role name and a UInt32 logout time, listed in the
 * metadata in declaration order, each after its byte code.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyMemberLoginOrLogout : PKit.Message {
  public const ushort __MSGID__ = 32072;
  public const uint __VHASH__ = 909138479;

  public UInt64 role_id;
  public string role_name;
  public UInt32 role_logout_time;

  public NotifyMemberLoginOrLogout() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"role_id",(byte)31,"role_name",(byte)14,"role_logout_time"};
  public override ushort messageID() { return 32072; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
