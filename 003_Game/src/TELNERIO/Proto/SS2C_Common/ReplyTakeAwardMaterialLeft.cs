/*
 * Message 6246 carrying the material_id, an is_cost_money flag and a result_code for a material
 * award claim.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 回复领取material的奖励 */
public class ReplyTakeAwardMaterialLeft : PKit.Message {
    public ushort material_id;
    public bool is_cost_money;
    public ushort result_code;

    public ReplyTakeAwardMaterialLeft() {
    }

    public const ushort __MSGID__ = 6246;
    public override ushort messageID() {
         return 6246;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "material_id", (byte)1, "is_cost_money", (byte)12, "result_code"};
    public const uint __VHASH__ = 2741636790;
    public override uint versionHash() {
         return 2741636790;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
