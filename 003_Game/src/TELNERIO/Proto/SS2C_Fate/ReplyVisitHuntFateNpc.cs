/*
 * Message 32209 returning a result_code, the updated hunt_fate_npc_bits and a list of new FateData
 * entries.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.SS2C_Fate {
/* 玩家对目标NPC请求访问 */
public class ReplyVisitHuntFateNpc : PKit.Message {
    public ushort result_code;
    public ushort hunt_fate_npc_bits;
    public List<TELNERIO.Common.FateDef.FateData> new_fates;

    public ReplyVisitHuntFateNpc() {
    }

    public const ushort __MSGID__ = 32209;
    public override ushort messageID() {
         return 32209;
    }

    /// <summary>
    /// Two code-name pairs take four entries, then the list takes four more (list code, element
    /// code, name, FateData Type), eight in all.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)12, "result_code", (byte)12, "hunt_fate_npc_bits", (byte)111, (byte)102, "new_fates", typeof(TELNERIO.Common.FateDef.FateData)};
    public const uint __VHASH__ = 3041561889;
    public override uint versionHash() {
         return 3041561889;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
