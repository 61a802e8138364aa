/*
 * Message 3857 holding only is_visible, with no weapon ID and no success flag.
 */
namespace TELNERIO.Proto.SS2C_GodWeapon {
/* 回复神器显示开关结果 */
public class ReplySetGodWeaponVisible : PKit.Message {
    public bool is_visible;

    public ReplySetGodWeaponVisible() {
    }

    public const ushort __MSGID__ = 3857;
    public override ushort messageID() {
         return 3857;
    }

    public static readonly object[] __META__ = new object[]{(byte)1, "is_visible"};
    public const uint __VHASH__ = 145302966;
    public override uint versionHash() {
         return 145302966;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
