/*
 * Defines message 32071, which carries a role ID and a ushort level, listed in that order in the
 * metadata, each after its byte code.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyMemberLevelChange : PKit.Message {
  public const ushort __MSGID__ = 32071;
  public const uint __VHASH__ = 2920159651;

  public UInt64 role_id;
  public ushort level;

  public NotifyMemberLevelChange() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"role_id",(byte)12,"level"};
  public override ushort messageID() { return 32071; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
