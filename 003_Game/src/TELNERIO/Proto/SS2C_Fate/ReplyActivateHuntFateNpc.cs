/*
 * Message 32208 carrying only a result_code. Unlike ReplyVisitHuntFateNpc, it returns no NPC bits.
 */
namespace TELNERIO.Proto.SS2C_Fate {
/* 玩家点击某个星级的npc， 请求激活 grade级别业火npc */
public class ReplyActivateHuntFateNpc : PKit.Message {
    public ushort result_code;

    public ReplyActivateHuntFateNpc() {
    }

    public const ushort __MSGID__ = 32208;
    public override ushort messageID() {
         return 32208;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "result_code"};
    public const uint __VHASH__ = 954926440;
    public override uint versionHash() {
         return 954926440;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
