/*
 * Defines reply 20152, which pairs a relation type with a list of PersonalRelationData players. In
 * the metadata the plain ushort takes two entries while the struct list takes four.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_Friend {
public class ReplyViewPersonalRelation : PKit.Message {
  public const ushort __MSGID__ = 20152;
  public const uint __VHASH__ = 2021571257;

  public ushort personal_relation_type;
  public List<TELNERIO.Common.FriendDef.PersonalRelationData> players;

  public ReplyViewPersonalRelation() {
  }

  public static readonly object[] __META__ = new object[] {(byte)12,"personal_relation_type",(byte)111,(byte)102,"players",typeof(TELNERIO.Common.FriendDef.PersonalRelationData)};
  public override ushort messageID() { return 20152; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
