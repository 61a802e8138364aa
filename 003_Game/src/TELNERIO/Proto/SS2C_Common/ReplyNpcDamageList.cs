/*
 * Message 6236 returning the damage list for one NPC. Each entry is an NpcDamageData pairing a
 * damage name with a score.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.SS2C_Common {
/* npc获得的伤害列表 */
public class ReplyNpcDamageList : PKit.Message {
    public ulong npc_aoi_id;
    public List<NpcDamageData> damage_list;

    public ReplyNpcDamageList() {
    }

    public const ushort __MSGID__ = 6236;
    public override ushort messageID() {
         return 6236;
    }

    /// <summary>
    /// npc_aoi_id takes two entries and the list takes four (list code, element code, name, Type),
    /// six in all.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)16, "npc_aoi_id", (byte)111, (byte)102, "damage_list", typeof(NpcDamageData)};
    public const uint __VHASH__ = 2659539347;
    public override uint versionHash() {
         return 2659539347;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
