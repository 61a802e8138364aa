/*
 * Defines message 32057 with two pairs of ID and name, one for the role and one for the kicker.
 * The metadata keeps these four fields in declaration order.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyQuitMG : PKit.Message {
  public const ushort __MSGID__ = 32057;
  public const uint __VHASH__ = 3705739792;

  public UInt64 role_id;
  public string name;
  public UInt64 kicker_id;
  public string kicker_name;

  public NotifyQuitMG() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"role_id",(byte)31,"name",(byte)16,"kicker_id",(byte)31,"kicker_name"};
  public override ushort messageID() { return 32057; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
