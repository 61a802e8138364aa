/*
 * Defines message 20153, which carries a list of UInt64 values named shield_list.
 */
using System;
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_Friend {
public class NotifyShieldListProfile : PKit.Message {
  public const ushort __MSGID__ = 20153;
  public const uint __VHASH__ = 3405624356;

  public List<UInt64> shield_list;

  public NotifyShieldListProfile() {
  }

  /// <summary>
  /// A list field gets an extra leading byte code before the element's byte code and the field
  /// name.
  /// </summary>
  public static readonly object[] __META__ = new object[] {(byte)111,(byte)16,"shield_list"};
  public override ushort messageID() { return 20153; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
