/*
 * Defines message 20156 with one nested PersonalRelationData field. Its metadata entry adds a
 * typeof element after the field name to name the struct type of that field.
 */
namespace TELNERIO.Proto.OS2C_Friend {
public class NotifyAutoAddFoe : PKit.Message {
  public const ushort __MSGID__ = 20156;
  public const uint __VHASH__ = 2809332479;

  public TELNERIO.Common.FriendDef.PersonalRelationData foe_data;

  public NotifyAutoAddFoe() {
  }

  public static readonly object[] __META__ = new object[] {(byte)102,"foe_data",typeof(TELNERIO.Common.FriendDef.PersonalRelationData)};
  public override ushort messageID() { return 20156; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
