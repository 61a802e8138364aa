/*
 * Defines message 32069, which describes a joining role: its ID, name, sex, job, level, title
 * level and a UInt32 logout time.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyJoinMG : PKit.Message {
  public const ushort __MSGID__ = 32069;
  public const uint __VHASH__ = 788473167;

  public UInt64 role_id;
  public string name;
  public ushort sex;
  public ushort job;
  public ushort level;
  public ushort title_level;
  public UInt32 role_logout_time;

  public NotifyJoinMG() {
  }

  /// <summary>
  /// The seven fields give fourteen entries here, in declaration order. The four ushort fields
  /// share one byte code.
  /// </summary>
  public static readonly object[] __META__ = new object[] {(byte)16,"role_id",(byte)31,"name",(byte)12,"sex",(byte)12,"job",(byte)12,"level",(byte)12,"title_level",(byte)14,"role_logout_time"};
  public override ushort messageID() { return 32069; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
