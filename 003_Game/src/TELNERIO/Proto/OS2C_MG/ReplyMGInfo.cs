/*
 * Defines reply 32065, which carries one MGInfo struct from MediumGuildDef. Its metadata entry is
 * a byte code, the field name and a typeof for that struct.
 */
namespace TELNERIO.Proto.OS2C_MG {
public class ReplyMGInfo : PKit.Message {
  public const ushort __MSGID__ = 32065;
  public const uint __VHASH__ = 2215659210;

  public TELNERIO.Common.MediumGuildDef.MGInfo mg_info;

  public ReplyMGInfo() {
  }

  public static readonly object[] __META__ = new object[] {(byte)102,"mg_info",typeof(TELNERIO.Common.MediumGuildDef.MGInfo)};
  public override ushort messageID() { return 32065; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
