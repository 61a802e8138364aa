/*
 * Message 3855 returning god_weapon_id, spell_level and is_success. It is laid out like 3854 and
 * distinguished only by its ID and hash.
 */
namespace TELNERIO.Proto.SS2C_GodWeapon {
/* 回复升级神器技能结果 */
public class ReplyUpgradeGodWeaponSpell : PKit.Message {
    public ushort god_weapon_id;
    public ushort spell_level;
    public bool is_success;

    public ReplyUpgradeGodWeaponSpell() {
    }

    public const ushort __MSGID__ = 3855;
    public override ushort messageID() {
         return 3855;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "god_weapon_id", (byte)12, "spell_level", (byte)1, "is_success"};
    public const uint __VHASH__ = 2583661269;
    public override uint versionHash() {
         return 2583661269;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
