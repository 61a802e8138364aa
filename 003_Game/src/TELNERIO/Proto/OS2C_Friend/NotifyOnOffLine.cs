/*
 * Defines message 20154, which describes one role under a relation type: its ID, name, sex, job, a
 * further ushort, an online flag and a combat value.
 */
using System;
namespace TELNERIO.Proto.OS2C_Friend {
public class NotifyOnOffLine : PKit.Message {
  public const ushort __MSGID__ = 20154;
  public const uint __VHASH__ = 1964703772;

  public ushort personal_relation_type;
  public UInt64 role_id;
  public string role_name;
  public ushort sex;
  public ushort job;
  public ushort tencent_yellow;
  public bool online;
  public UInt32 combat_value;

  public NotifyOnOffLine() {
  }

  /// <summary>
  /// All eight fields appear here in declaration order, each after a byte code. Adding a field
  /// means adding both the declaration and its pair of entries here.
  /// </summary>
  public static readonly object[] __META__ = new object[] {(byte)12,"personal_relation_type",(byte)16,"role_id",(byte)31,"role_name",(byte)12,"sex",(byte)12,"job",(byte)12,"tencent_yellow",(byte)1,"online",(byte)14,"combat_value"};
  public override ushort messageID() { return 20154; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
