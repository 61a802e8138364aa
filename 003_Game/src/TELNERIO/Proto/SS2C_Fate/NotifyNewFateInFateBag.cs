/*
 * Message 32212 delivering one newly added FateData, instead of the full list that NotifyFateBag
 * (32203) carries.
 */
namespace TELNERIO.Proto.SS2C_Fate {
/* 通知业火背包 新业火到来 */
public class NotifyNewFateInFateBag : PKit.Message {
    public TELNERIO.Common.FateDef.FateData new_fate;

    public NotifyNewFateInFateBag() {
    }

    public const ushort __MSGID__ = 32212;
    public override ushort messageID() {
         return 32212;
    }

    public static readonly object[] __META__ = new object[]{(byte)102, "new_fate", typeof(TELNERIO.Common.FateDef.FateData)};
    public const uint __VHASH__ = 1016931659;
    public override uint versionHash() {
         return 1016931659;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
