/*
 * Defines message 32062 with a cancel flag and one MGJoinApplicationForAnswer struct.
 * ReplyMGJoinApplicationListForAnswer sends a list of the same struct type under ID 32068.
 */
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyMGJoinApplication : PKit.Message {
  public const ushort __MSGID__ = 32062;
  public const uint __VHASH__ = 24636633;

  public bool is_cancel;
  public TELNERIO.Common.MediumGuildDef.MGJoinApplicationForAnswer join_application;

  public NotifyMGJoinApplication() {
  }

  public static readonly object[] __META__ = new object[] {(byte)1,"is_cancel",(byte)102,"join_application",typeof(TELNERIO.Common.MediumGuildDef.MGJoinApplicationForAnswer)};
  public override ushort messageID() { return 32062; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
