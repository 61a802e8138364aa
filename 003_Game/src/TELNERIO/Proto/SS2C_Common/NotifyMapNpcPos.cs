/*
 * Message 6241 giving a map NPC's x and y coordinates, keyed by its AOI ID together with
 * npc_tp_id.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知地图npc坐标改变 */
public class NotifyMapNpcPos : PKit.Message {
    public ulong npc_aoi_id;
    public ushort npc_tp_id;
    /// <summary>
    /// The coordinates are signed ints, so negative positions fit. Both follow the two ID fields in
    /// __META__.
    /// </summary>
    public int x;
    public int y;

    public NotifyMapNpcPos() {
    }

    public const ushort __MSGID__ = 6241;
    public override ushort messageID() {
         return 6241;
    }

    public static readonly object[] __META__ = new object[]{(byte)16, "npc_aoi_id", (byte)12, "npc_tp_id", (byte)13, "x", (byte)13, "y"};
    public const uint __VHASH__ = 3939354826;
    public override uint versionHash() {
         return 3939354826;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
