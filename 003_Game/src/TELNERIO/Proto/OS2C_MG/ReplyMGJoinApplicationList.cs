/*
 * Defines reply 32064, which carries a list of UInt64 MG IDs. The list's metadata uses the same
 * two leading byte codes as other UInt64 lists, such as shield_list.
 */
using System;
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_MG {
public class ReplyMGJoinApplicationList : PKit.Message {
  public const ushort __MSGID__ = 32064;
  public const uint __VHASH__ = 3815135119;

  public List<UInt64> mg_ids;

  public ReplyMGJoinApplicationList() {
  }

  public static readonly object[] __META__ = new object[] {(byte)111,(byte)16,"mg_ids"};
  public override ushort messageID() { return 32064; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
