/*
 * Defines reply 32051 with an operation type, an operation result and a UInt32 ID. The class is
 * partial, so other declarations of it can add members.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public partial class ReplyMGOp : PKit.Message {
  public const ushort __MSGID__ = 32051;
  public const uint __VHASH__ = 1590994534;

  public ushort op_type;
  public ushort op_result;
  public UInt32 id;

  public ReplyMGOp() {
  }

  public static readonly object[] __META__ = new object[] {(byte)12,"op_type",(byte)12,"op_result",(byte)14,"id"};
  public override ushort messageID() { return 32051; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
