/*
 * Defines reply 20151 with a result code, a relation type, an add flag and one
 * PersonalRelationData.
 */
namespace TELNERIO.Proto.OS2C_Friend {
public class ReplyHandlePersonalRelation : PKit.Message {
  public const ushort __MSGID__ = 20151;
  public const uint __VHASH__ = 2355888051;

  public ushort result_code;
  public ushort personal_relation_type;
  public bool is_add;
  public TELNERIO.Common.FriendDef.PersonalRelationData pr_data;

  public ReplyHandlePersonalRelation() {
  }

  /// <summary>
  /// The struct-typed field takes three entries here: its byte code, its name and a typeof that
  /// names PersonalRelationData.
  /// </summary>
  public static readonly object[] __META__ = new object[] {(byte)12,"result_code",(byte)12,"personal_relation_type",(byte)1,"is_add",(byte)102,"pr_data",typeof(TELNERIO.Common.FriendDef.PersonalRelationData)};
  public override ushort messageID() { return 20151; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
