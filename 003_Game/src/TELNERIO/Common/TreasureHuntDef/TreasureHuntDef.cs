/*
 * Treasure-hunt definitions: status bit flags, treasure type codes, a level-banded template with
 * four true and four false loot IDs, and per-hunt data holding a random seed, a refresh count and
 * a list of TreasureNode entries. A TreasureNode's status field combines TreasureStatusMask bits,
 * and TreasureHuntData.treasure_type takes a TreasureType value.
 */
using System; 
using System.Collections.Generic; 
using TELNERIO.Common; 
using TELNERIO.Common.Define; 

namespace TELNERIO.Common.TreasureHuntDef
{
    using PKit;

    public class TreasureStatusMask
    {
        /// <summary>
        /// Each mask is a distinct power of two, so masks combine with bitwise OR: a node that is
        /// both hunted and a true treasure has status 1 | 2 = 3, and (status &amp; HUNTED) != 0
        /// tests a single flag.
        /// </summary>
        public const int HUNTED             = 1; // 已挖掘
        public const int TRUE_TREASURE      = 2; // 确实是宝物的标记
        public const int SYSTEM_NOTICE      = 4; // 来自系统通知

    }

    public class TreasureType
    {
        /// <summary>
        /// NORMAL is 0, so a TreasureHuntData whose treasure_type is left at its default reads as a
        /// normal chest.
        /// </summary>
        public const int NORMAL = 0;
        public const int SPECIAL = 1;
    }

    /// <summary>
    /// One row per GroupID and role-level band. The true and false loot IDs sit in four numbered
    /// fields each rather than in an array, so choosing slot n means reading TrueLootIDn or
    /// FalseLootIDn by name.
    /// </summary>
    public class TreasureHuntTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 3790295042U;
        public ushort  GroupID;
        public ushort  RoleLevelMin;
        public ushort  RoleLevelMax;
        public uint  TrueLootID1;
        public uint  TrueLootID2;
        public uint  TrueLootID3;
        public uint  TrueLootID4;
        public uint  FalseLootID1;
        public uint  FalseLootID2;
        public uint  FalseLootID3;
        public uint  FalseLootID4;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "GroupID", (byte)12, "RoleLevelMin", (byte)12, "RoleLevelMax", (byte)14, "TrueLootID1", (byte)14, "TrueLootID2", (byte)14, "TrueLootID3", (byte)14, "TrueLootID4", (byte)14, "FalseLootID1", (byte)14, "FalseLootID2", (byte)14, "FalseLootID3", (byte)14, "FalseLootID4", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TreasureHuntTemplate 

    public class TreasureNode : PKit.Struct
    {
        public const uint __VHASH__ = 1369115008U;
        public ushort type;      //物品（1）/金币类（2）/宠物（3）/经验（4）
        public uint   type_id;
        public uint   count;     //比如铜币、物品 (宠物为0)
        public ushort bind_type; //绑定类型
        public ushort cli_hunt_idx; //客户端本地化后的挖宝树idx
        public ushort status;    // 状态, 见TreasureStatusMask

        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "type", (byte)14, "type_id", (byte)14, "count", (byte)12, "bind_type", (byte)12, "cli_hunt_idx", (byte)12, "status", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TreasureNode 

    public class TreasureHuntData : PKit.Struct
    {
        public const uint __VHASH__ = 2417000611U;
        public ushort  map_id;  //0为大宝箱
        public ushort  level;   //0为大宝箱
        public ushort  treasure_type;   //0为普通宝箱，1为特殊宝箱
        public ushort  refresh_count;   //当前已经刷新次数
        public uint srand;              //随机种子
        public List<TreasureNode> treasures;          //可挖载体信息
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "map_id", (byte)12, "level", (byte)12, "treasure_type", (byte)12, "refresh_count", (byte)14, "srand", (byte)111, (byte)102, "treasures", typeof(TELNERIO.Common.TreasureHuntDef.TreasureNode), };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TreasureHuntData 
} // namespace TY.Common.TreasureHuntDef
