/*
 * Defines reply 32067, whose member_list holds MGMemberInfoDetail entries. Apart from the element
 * type named by typeof, its metadata matches ReplyMGMemberListBase's.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_MG {
public class ReplyMGMemberListDetail : PKit.Message {
  public const ushort __MSGID__ = 32067;
  public const uint __VHASH__ = 1708093209;

  public List<TELNERIO.Common.MediumGuildDef.MGMemberInfoDetail> member_list;

  public ReplyMGMemberListDetail() {
  }

  public static readonly object[] __META__ = new object[] {(byte)111,(byte)102,"member_list",typeof(TELNERIO.Common.MediumGuildDef.MGMemberInfoDetail)};
  public override ushort messageID() { return 32067; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
