/*
 * Defines reply 32063 with a list of OtherMGInfo plus a page index and a page maximum, both
 * UInt16. The list takes four metadata entries, and each paging field takes two.
 */
using System;
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_MG {
public class ReplyMGList : PKit.Message {
  public const ushort __MSGID__ = 32063;
  public const uint __VHASH__ = 277324395;

  public List<TELNERIO.Common.MediumGuildDef.OtherMGInfo> mg_list;
  public UInt16 page_index;
  public UInt16 page_max;

  public ReplyMGList() {
  }

  public static readonly object[] __META__ = new object[] {(byte)111,(byte)102,"mg_list",typeof(TELNERIO.Common.MediumGuildDef.OtherMGInfo),(byte)12,"page_index",(byte)12,"page_max"};
  public override ushort messageID() { return 32063; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
