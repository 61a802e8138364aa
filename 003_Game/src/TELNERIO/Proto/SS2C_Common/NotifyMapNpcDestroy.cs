/*
 * Message 6240 whose sole field is the 64-bit AOI ID of the destroyed map NPC.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 地图展示npc销毁 */
public class NotifyMapNpcDestroy : PKit.Message {
    public ulong npc_aoi_id;

    public NotifyMapNpcDestroy() {
    }

    /// <summary>
    /// IDs 6240 to 6243 belong to the destroy, position, attack and list messages for map NPCs, in
    /// that order.
    /// </summary>
    public const ushort __MSGID__ = 6240;
    public override ushort messageID() {
         return 6240;
    }

    public static readonly object[] __META__ = new object[]{(byte)16, "npc_aoi_id"};
    public const uint __VHASH__ = 1197457020;
    public override uint versionHash() {
         return 1197457020;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
