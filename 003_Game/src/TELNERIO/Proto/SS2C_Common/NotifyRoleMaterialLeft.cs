/*
 * Message 6247 whose one field is a list of RoleMaterialLeftData records.
 * ReplyTakeAwardMaterialLeft sits at the neighbouring ID 6246.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.SS2C_Common {
/* 角色在关卡中的材料剩余次数 */
public class NotifyRoleMaterialLeft : PKit.Message {
    public List<TELNERIO.Common.GameLevelDef.RoleMaterialLeftData> material_left_list;

    public NotifyRoleMaterialLeft() {
    }

    public const ushort __MSGID__ = 6247;
    public override ushort messageID() {
         return 6247;
    }

    /// <summary>
    /// List layout: list code, element code, name, Type. The element here is a class, so the Type
    /// entry is required.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)111, (byte)102, "material_left_list", typeof(TELNERIO.Common.GameLevelDef.RoleMaterialLeftData)};
    public const uint __VHASH__ = 1679392696;
    public override uint versionHash() {
         return 1679392696;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
