/*
 * Defines message 32054, which carries an MG ID and name. Its fields and metadata match
 * MGProfileForClient, but as a message it also returns a message ID.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyBuildMG : PKit.Message {
  public const ushort __MSGID__ = 32054;
  public const uint __VHASH__ = 1170414826;

  public UInt64 mg_id;
  public string mg_name;

  public NotifyBuildMG() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"mg_id",(byte)31,"mg_name"};
  public override ushort messageID() { return 32054; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
