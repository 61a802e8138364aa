/*
 * Defines reply 20157, which pairs a relation type with a list of PersonalRelationChange entries.
 * That struct is declared in this namespace, so the metadata's typeof names it without a
 * namespace.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_Friend {
public class ReplyViewPersonalRelationChange : PKit.Message {
  public const ushort __MSGID__ = 20157;
  public const uint __VHASH__ = 2172636937;

  public ushort personal_relation_type;
  public List<PersonalRelationChange> role_changes;

  public ReplyViewPersonalRelationChange() {
  }

  public static readonly object[] __META__ = new object[] {(byte)12,"personal_relation_type",(byte)111,(byte)102,"role_changes",typeof(PersonalRelationChange)};
  public override ushort messageID() { return 20157; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
