/*
 * Message 6242 marking the map NPC with a given AOI ID as attacking or not, with npc_tp_id
 * travelling alongside as a ushort.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 地图npc行动改变通知 */
public class NotifyMapNpcAttack : PKit.Message {
    public ulong npc_aoi_id;
    public ushort npc_tp_id;
    public bool is_attack;

    public NotifyMapNpcAttack() {
    }

    public const ushort __MSGID__ = 6242;
    public override ushort messageID() {
         return 6242;
    }

    /// <summary>
    /// None of the three fields is a class or a list, so each takes exactly one code and one name,
    /// six entries in all.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)16, "npc_aoi_id", (byte)12, "npc_tp_id", (byte)1, "is_attack"};
    public const uint __VHASH__ = 1327600687;
    public override uint versionHash() {
         return 1327600687;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
