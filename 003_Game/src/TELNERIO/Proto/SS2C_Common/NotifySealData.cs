/*
 * Message 6232 pushing one SealData object. ReplyHandleSeal at 6233 reports the results of seal
 * operations.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知封印数据 */
public class NotifySealData : PKit.Message {
    public TELNERIO.Common.SealDef.SealData data;

    public NotifySealData() {
    }

    public const ushort __MSGID__ = 6232;
    public override ushort messageID() {
         return 6232;
    }

    /// <summary>
    /// Three entries for one field: code, name and the SealData Type.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)102, "data", typeof(TELNERIO.Common.SealDef.SealData)};
    public const uint __VHASH__ = 501398885;
    public override uint versionHash() {
         return 501398885;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
