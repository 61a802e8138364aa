/*
 * Message 3853 returning the weapon ID and an is_success flag, the same layout as
 * ReplyActiveGodWeapon (3852) under a different ID and hash.
 */
namespace TELNERIO.Proto.SS2C_GodWeapon {
/* 回复神器开关结果 */
public class ReplyEnableGodWeapon : PKit.Message {
    public ushort god_weapon_id;
    public bool is_success;

    public ReplyEnableGodWeapon() {
    }

    public const ushort __MSGID__ = 3853;
    public override ushort messageID() {
         return 3853;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "god_weapon_id", (byte)1, "is_success"};
    public const uint __VHASH__ = 1960522702;
    public override uint versionHash() {
         return 1960522702;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
