/*
 * Defines message 32055, which carries an MG's profile: its ID, name, bulletin, title level,
 * authority value, a signed faction level, two flags and three lists. The tech effect data comes
 * from MediumGuildDef, while the friend and enemy lists hold MGProfileForClient, which is declared
 * in this namespace.
 */
using System;
using System.Collections.Generic;
namespace TELNERIO.Proto.OS2C_MG {
public class NotifyMGProfileInfo : PKit.Message {
  public const ushort __MSGID__ = 32055;
  public const uint __VHASH__ = 929819960;

  public UInt64 mg_id;
  public string mg_name;
  public string bulletin;
  public ushort title_level;
  public UInt32 authority_value;
  /// <summary>
  /// This is the only signed integer field in the message, and its byte code differs from the one
  /// used by the ushort fields.
  /// </summary>
  public Int16 mg_faction_level;
  public bool has_manor;
  public bool is_login;
  public List<TELNERIO.Common.MediumGuildDef.MGTechEffectData> tech_effect_sum_data_list;
  public List<MGProfileForClient> friend_list;
  public List<MGProfileForClient> enemy_list;

  public NotifyMGProfileInfo() {
  }

  /// <summary>
  /// Each of the three list fields takes four entries. The typeof for the two lists of local
  /// structs needs no namespace prefix.
  /// </summary>
  public static readonly object[] __META__ = new object[] {(byte)16,"mg_id",(byte)31,"mg_name",(byte)31,"bulletin",(byte)12,"title_level",(byte)14,"authority_value",(byte)11,"mg_faction_level",(byte)1,"has_manor",(byte)1,"is_login",(byte)111,(byte)102,"tech_effect_sum_data_list",typeof(TELNERIO.Common.MediumGuildDef.MGTechEffectData),(byte)111,(byte)102,"friend_list",typeof(MGProfileForClient),(byte)111,(byte)102,"enemy_list",typeof(MGProfileForClient)};
  public override ushort messageID() { return 32055; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
