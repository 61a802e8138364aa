/*
 * Message 32203 sending the bag as a FateData list, plus the unlocked slot count and how many
 * expansions have been made.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.SS2C_Fate {
/* 初始化业火背包 */
public class NotifyFateBag : PKit.Message {
    public List<TELNERIO.Common.FateDef.FateData> fates;
    /// <summary>
    /// ReplyExpandFateBag (32211) returns these same two counters.
    /// </summary>
    public ushort bag_unlock_slot_count;
    public ushort expand_count;

    public NotifyFateBag() {
    }

    public const ushort __MSGID__ = 32203;
    public override ushort messageID() {
         return 32203;
    }

    public static readonly object[] __META__ = new object[]{(byte)111, (byte)102, "fates", typeof(TELNERIO.Common.FateDef.FateData), (byte)12, "bag_unlock_slot_count", (byte)12, "expand_count"};
    public const uint __VHASH__ = 2380501277;
    public override uint versionHash() {
         return 2380501277;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
