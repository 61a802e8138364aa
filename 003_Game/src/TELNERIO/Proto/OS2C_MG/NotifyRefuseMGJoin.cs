/*
 * Defines message 32061, which carries an MG ID and name. It has the same layout as NotifyBuildMG
 * and MGProfileForClient but its own ID and hash.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyRefuseMGJoin : PKit.Message {
  public const ushort __MSGID__ = 32061;
  public const uint __VHASH__ = 118086706;

  public UInt64 mg_id;
  public string mg_name;

  public NotifyRefuseMGJoin() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"mg_id",(byte)31,"mg_name"};
  public override ushort messageID() { return 32061; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
