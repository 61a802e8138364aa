/*
 * Defines message 19883, which carries a host's role ID and name, a map ID, an x and y position
 * and a UInt32 expire time.
 */
using System;
namespace TELNERIO.Proto.OS2C_Common {
public class NotifyCallTeamMember : PKit.Message {
  public const ushort __MSGID__ = 19883;
  public const uint __VHASH__ = 531101466;

  public UInt64 host_role_id;
  public string host_name;
  public UInt16 map_id;
  public Int32 pos_x;
  public Int32 pos_y;
  public UInt32 expire_time;

  public NotifyCallTeamMember() {
  }

  /// <summary>
  /// Each field name follows a byte code, in the order the fields are declared. Reordering either
  /// the fields or these entries breaks the match between them.
  /// </summary>
  public static readonly object[] __META__ = new object[] {(byte)16,"host_role_id",(byte)31,"host_name",(byte)12,"map_id",(byte)13,"pos_x",(byte)13,"pos_y",(byte)14,"expire_time"};
  public override ushort messageID() { return 19883; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
