/*
 * Defines message 20155, which carries a role ID and a role name. The metadata lists them in
 * declaration order, so the fields and the metadata must change together.
 */
using System;
namespace TELNERIO.Proto.OS2C_Friend {
public class NotifyAddFriend : PKit.Message {
  public const ushort __MSGID__ = 20155;
  public const uint __VHASH__ = 3385677492;

  public UInt64 role_id;
  public string role_name;

  public NotifyAddFriend() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"role_id",(byte)31,"role_name"};
  public override ushort messageID() { return 20155; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
