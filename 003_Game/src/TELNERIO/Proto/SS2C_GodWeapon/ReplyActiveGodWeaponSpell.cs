/*
 * Message 3854 returning the god weapon, a spell level and is_success. ReplyUpgradeGodWeaponSpell
 * (3855) has the identical field layout.
 */
namespace TELNERIO.Proto.SS2C_GodWeapon {
/* 回复解锁神器招式结果 */
public class ReplyActiveGodWeaponSpell : PKit.Message {
    public ushort god_weapon_id;
    public ushort spell_level;
    public bool is_success;

    public ReplyActiveGodWeaponSpell() {
    }

    public const ushort __MSGID__ = 3854;
    public override ushort messageID() {
         return 3854;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "god_weapon_id", (byte)12, "spell_level", (byte)1, "is_success"};
    public const uint __VHASH__ = 1295452526;
    public override uint versionHash() {
         return 1295452526;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
