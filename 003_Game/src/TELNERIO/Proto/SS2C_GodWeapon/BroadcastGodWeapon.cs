/*
 * Message 3858 carrying a god weapon ID and star level tied to one 64-bit AOI ID.
 */
namespace TELNERIO.Proto.SS2C_GodWeapon {
/* 广播神器数据 */
public class BroadcastGodWeapon : PKit.Message {
    public ulong aoi_id;
    public ushort god_weapon_id;
    public ushort star_level;

    public BroadcastGodWeapon() {
    }

    public const ushort __MSGID__ = 3858;
    public override ushort messageID() {
         return 3858;
    }

    public static readonly object[] __META__ = new object[]{(byte)16, "aoi_id", (byte)12, "god_weapon_id", (byte)12, "star_level"};
    public const uint __VHASH__ = 1363145055;
    public override uint versionHash() {
         return 1363145055;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
