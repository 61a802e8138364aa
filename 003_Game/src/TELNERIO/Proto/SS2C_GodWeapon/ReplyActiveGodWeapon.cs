/*
 * Message 3852 reporting activation as a god_weapon_id plus an is_success flag. The bool is the
 * only outcome it carries, with no result code.
 */
namespace TELNERIO.Proto.SS2C_GodWeapon {
/* 回复激活神器结果 */
public class ReplyActiveGodWeapon : PKit.Message {
    public ushort god_weapon_id;
    public bool is_success;

    public ReplyActiveGodWeapon() {
    }

    public const ushort __MSGID__ = 3852;
    public override ushort messageID() {
         return 3852;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "god_weapon_id", (byte)1, "is_success"};
    public const uint __VHASH__ = 4128214669;
    public override uint versionHash() {
         return 4128214669;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
