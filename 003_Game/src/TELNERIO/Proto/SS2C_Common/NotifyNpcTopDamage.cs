/*
 * Message 6237 naming the top damage entry for the NPC with a given AOI ID. The name is an
 * NpcDamageName object, the same type that NpcDamageData nests.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知npc榜首伤害 */
public class NotifyNpcTopDamage : PKit.Message {
    public ulong npc_aoi_id;
    /// <summary>
    /// Null after the empty constructor runs, until the sender assigns it.
    /// </summary>
    public NpcDamageName top_damage_name;

    public NotifyNpcTopDamage() {
    }

    public const ushort __MSGID__ = 6237;
    public override ushort messageID() {
         return 6237;
    }

    public static readonly object[] __META__ = new object[]{(byte)16, "npc_aoi_id", (byte)102, "top_damage_name", typeof(NpcDamageName)};
    public const uint __VHASH__ = 1735552688;
    public override uint versionHash() {
         return 1735552688;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
