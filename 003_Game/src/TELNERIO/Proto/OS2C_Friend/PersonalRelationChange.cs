/*
 * Defines a PKit.Struct rather than a message, so it has a version hash and metadata but no
 * message ID. ReplyViewPersonalRelationChange uses it as the element type of its list.
 */
using System;
namespace TELNERIO.Proto.OS2C_Friend {
public class PersonalRelationChange : PKit.Struct {
  public const uint __VHASH__ = 1519968278;

  public UInt64 role_id;
  public ushort level;
  public ushort map_id;
  public ushort tencent_yellow;
  public UInt32 combat_value;

  public PersonalRelationChange() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"role_id",(byte)12,"level",(byte)12,"map_id",(byte)12,"tencent_yellow",(byte)14,"combat_value"};
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
