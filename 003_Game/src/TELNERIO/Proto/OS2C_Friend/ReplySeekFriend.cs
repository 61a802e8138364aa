/*
 * Defines reply 20158, which holds a list of PersonalRelationData. In the metadata the list has
 * two leading byte codes, then its name, then its element type through typeof.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_Friend {
public class ReplySeekFriend : PKit.Message {
  public const ushort __MSGID__ = 20158;
  public const uint __VHASH__ = 740464231;

  public List<TELNERIO.Common.FriendDef.PersonalRelationData> role_list;

  public ReplySeekFriend() {
  }

  public static readonly object[] __META__ = new object[] {(byte)111,(byte)102,"role_list",typeof(TELNERIO.Common.FriendDef.PersonalRelationData)};
  public override ushort messageID() { return 20158; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
