/*
 * Message 32205 naming a fate element type as a single ushort, so __META__ holds one code-name
 * pair.
 */
namespace TELNERIO.Proto.SS2C_Fate {
/* 通知解锁业火装备位置 element_type */
public class NotifyUnlockFateEquip : PKit.Message {
    public ushort fate_element_type;

    public NotifyUnlockFateEquip() {
    }

    public const ushort __MSGID__ = 32205;
    public override ushort messageID() {
         return 32205;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "fate_element_type"};
    public const uint __VHASH__ = 998121537;
    public override uint versionHash() {
         return 998121537;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
