/*
 * Defines reply 32068, which holds a list of MGJoinApplicationForAnswer, the struct that
 * NotifyMGJoinApplication sends one at a time. Its metadata gives the list's byte codes, the field
 * name and the element type.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_MG {
public class ReplyMGJoinApplicationListForAnswer : PKit.Message {
  public const ushort __MSGID__ = 32068;
  public const uint __VHASH__ = 2076052445;

  public List<TELNERIO.Common.MediumGuildDef.MGJoinApplicationForAnswer> join_application_list;

  public ReplyMGJoinApplicationListForAnswer() {
  }

  public static readonly object[] __META__ = new object[] {(byte)111,(byte)102,"join_application_list",typeof(TELNERIO.Common.MediumGuildDef.MGJoinApplicationForAnswer)};
  public override ushort messageID() { return 32068; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
