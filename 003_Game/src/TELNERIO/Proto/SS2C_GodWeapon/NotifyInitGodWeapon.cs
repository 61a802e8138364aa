/*
 * Message 3851 sending all of a role's god weapon data in one nested RoleGodWeaponData object,
 * whose Type follows its name in __META__.
 */
namespace TELNERIO.Proto.SS2C_GodWeapon {
/* 通知初始化神器数据 */
public class NotifyInitGodWeapon : PKit.Message {
    public TELNERIO.Common.GodWeaponDef.RoleGodWeaponData role_god_weapon_data;

    public NotifyInitGodWeapon() {
    }

    public const ushort __MSGID__ = 3851;
    public override ushort messageID() {
         return 3851;
    }

    public static readonly object[] __META__ = new object[]{(byte)102, "role_god_weapon_data", typeof(TELNERIO.Common.GodWeaponDef.RoleGodWeaponData)};
    public const uint __VHASH__ = 4241363726;
    public override uint versionHash() {
         return 4241363726;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
