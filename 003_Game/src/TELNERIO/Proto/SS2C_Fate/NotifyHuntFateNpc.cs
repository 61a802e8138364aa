/*
 * Message 32204 sending a single ushort of hunt NPC bits, the same field that
 * ReplyVisitHuntFateNpc (32209) returns. A ushort can hold at most 16 such bits.
 */
namespace TELNERIO.Proto.SS2C_Fate {
/* 猎取grade级别的Npc列表 */
public class NotifyHuntFateNpc : PKit.Message {
    public ushort hunt_fate_npc_bits;

    public NotifyHuntFateNpc() {
    }

    public const ushort __MSGID__ = 32204;
    public override ushort messageID() {
         return 32204;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "hunt_fate_npc_bits"};
    public const uint __VHASH__ = 1653345353;
    public override uint versionHash() {
         return 1653345353;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
