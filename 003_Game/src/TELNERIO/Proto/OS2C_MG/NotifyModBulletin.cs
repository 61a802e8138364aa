/*
 * Defines message 32053 with a bulletin string and a role ID. The string comes first, both in the
 * fields and in the metadata.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyModBulletin : PKit.Message {
  public const ushort __MSGID__ = 32053;
  public const uint __VHASH__ = 3086697876;

  public string bulletin;
  public UInt64 role_id;

  public NotifyModBulletin() {
  }

  public static readonly object[] __META__ = new object[] {(byte)31,"bulletin",(byte)16,"role_id"};
  public override ushort messageID() { return 32053; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
