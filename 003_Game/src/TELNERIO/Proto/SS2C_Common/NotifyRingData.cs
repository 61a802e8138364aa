/*
 * Message 6238 pushing a single RingData object. ReplyHandleRing (6239) carries the outcome of
 * ring operations separately.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知圣魂数据 */
public class NotifyRingData : PKit.Message {
    /// <summary>
    /// The sole field, left null because the constructor does nothing.
    /// </summary>
    public TELNERIO.Common.RingDef.RingData data;

    public NotifyRingData() {
    }

    public const ushort __MSGID__ = 6238;
    public override ushort messageID() {
         return 6238;
    }

    public static readonly object[] __META__ = new object[]{(byte)102, "data", typeof(TELNERIO.Common.RingDef.RingData)};
    public const uint __VHASH__ = 3859720254;
    public override uint versionHash() {
         return 3859720254;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
