/*
 * Message 3856 returning the weapon ID, a star level and is_success. The star_level field also
 * appears in BroadcastGodWeapon (3858).
 */
namespace TELNERIO.Proto.SS2C_GodWeapon {
/* 回复升级神器等级结果 */
public class ReplyUpgradeGodWeaponStar : PKit.Message {
    public ushort god_weapon_id;
    public ushort star_level;
    public bool is_success;

    public ReplyUpgradeGodWeaponStar() {
    }

    public const ushort __MSGID__ = 3856;
    public override ushort messageID() {
         return 3856;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "god_weapon_id", (byte)12, "star_level", (byte)1, "is_success"};
    public const uint __VHASH__ = 347579026;
    public override uint versionHash() {
         return 347579026;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
