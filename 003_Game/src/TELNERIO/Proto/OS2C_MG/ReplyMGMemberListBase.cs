/*
 * Defines reply 32066, which holds a list of MGMemberInfoBase. ReplyMGMemberListDetail has the
 * same layout and field name but lists MGMemberInfoDetail, so apart from ID and hash only its
 * typeof entry differs.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_MG {
public class ReplyMGMemberListBase : PKit.Message {
  public const ushort __MSGID__ = 32066;
  public const uint __VHASH__ = 1631990392;

  public List<TELNERIO.Common.MediumGuildDef.MGMemberInfoBase> member_list;

  public ReplyMGMemberListBase() {
  }

  public static readonly object[] __META__ = new object[] {(byte)111,(byte)102,"member_list",typeof(TELNERIO.Common.MediumGuildDef.MGMemberInfoBase)};
  public override ushort messageID() { return 32066; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
