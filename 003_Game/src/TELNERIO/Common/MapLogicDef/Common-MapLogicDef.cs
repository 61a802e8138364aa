/*
 * Defines map logic settings. It has bit flags for map properties, int codes for map kinds,
 * instance deletion and combat modes, and two PKit Struct table rows: one for logic settings and
 * one for display layout. The logic row stores its type, combat type and property value as numbers
 * wide enough for the codes above. It also holds level bounds, instance timing fields, and five
 * relive location ids for each of two sides. Both rows return a fixed version hash and a static
 * field list in declaration order.
 */
using System;
using PKit;

namespace TELNERIO.Common.MapLogicDef {
    // 地图属性表
    // 初始最大值 -1 可以理解为 1级 等 也有固定值的比如10 20 30 - 现在也有40 50 可以理解为10级 20级 30级 40级 50级
    // 地图最大等级 -1 也可理解为 10级 如果有固定值的如 10 20 30 - 40 50 可以理解为10级 20级 30级 40级 50级
    public class MapPropertyMask {
        /// <summary>
        /// Each flag is a distinct power of two from 1 to 131072, eighteen in all, so flags can be
        /// combined with | and tested with &amp;. All of them together give 262143, which fits in a
        /// UInt32.
        /// </summary>
        public const int INVALID_CRIME = 1;
        public const int INVALID_JUSTICE = 2;
        public const int LIMIT_RELIVE_CAMP = 4;
        public const int LIMIT_RELIVE_ORIGINAL = 8;
        public const int LIMIT_RIDE = 16;
        public const int INVALID_DEAD_INJURY = 32;
        public const int LARGE_AOI_RANGE = 64;
        public const int DISABLE_PROTECT_BUFF = 128;
        public const int LIMIT_RANDOM_TELEPORT = 256;
        public const int LIMIT_DUEL = 512;
        public const int DISABLE_CHAMPION_BUFF = 1024;
        public const int LIMIT_NONJOB_SKILL = 2048;
        public const int SONG_JIN_ENEMY_MODE = 4096;
        public const int NOT_CHANGE_PVP_MODE = 8192;
        public const int LIMIT_ADD_FOE = 16384;
        public const int LIMIT_FIRST_ATTACK = 32768;
        public const int ALT_PEACE_WHEN_LEAVE = 65536; // 离开场景改为和平模式
        public const int CRIME_LOOT_FREE = 131072; // 犯罪值豁免
        /// <summary>
        /// MAX is the highest flag plus one and is not a power of two, so it works as a bound
        /// rather than as a flag to set.
        /// </summary>
        public const int MAX = 131073;
    }

    // 地图类型
    public class MapType {
        /// <summary>
        /// INVALID is 0 and MAX is 19, one past INST_FEAST. NORMAL is 1, and every INST_ constant
        /// lies between 2 and 18.
        /// </summary>
        public const int INVALID = 0;
        public const int NORMAL = 1;
        public const int INST_NORMAL = 2;
        public const int INST_PUBLIC = 3;
        public const int INST_SINGLE = 4;
        public const int INST_GUILD = 5;
        public const int INST_BATTLEFIELD = 6;
        public const int INST_GUILD_PUBLIC = 7;
        public const int INST_FIGHT = 8;
        public const int INST_LADDER = 9;
        public const int INST_ANCIENT = 10;
        public const int INST_EVIL = 11;
        public const int INST_BLOOD = 12;
        public const int INST_VIP3 = 13;
        public const int INST_VIP6 = 14;
        public const int INST_PK_KING = 15;
        public const int INST_PICK_UP_MONEY = 16;
        public const int INST_LIGHT_MOUNTAIN = 17; // 光明禁地
        public const int INST_FEAST = 18; // 宴会
        public const int MAX = 19;
    }

    // 副本超时删除类型
    public class InstDelType {
        /// <summary>
        /// MapLogicTemplate.DeleteType is a UInt16, wide enough to hold these codes.
        /// </summary>
        public const int INVALID = 0;
        public const int INTERVAL = 1;
        public const int WEEK_FIXED = 2; // 每周某天
        public const int DAILY_FIXED = 3; // 每天定点
        public const int ZERO_PLAYER = 4; // 没有玩家
    }

    // 地图战斗类型
    public class MapCombatType {
        /// <summary>
        /// Unlike MapType, this list has no MAX entry; TEAM at 7 is its last code.
        /// </summary>
        public const int INVALID = 0;
        public const int NEUTRAL = 1;
        public const int PROTECTED = 2;
        public const int PUNISH_MODE = 3;
        public const int SLAUGHTER_MODE = 4;
        public const int GUILD = 5;
        public const int GUILD_OR_SLAUGHTER = 6;
        public const int TEAM = 7;
    }

    // 地图逻辑表
    // metadata
    public class MapLogicTemplate : Struct {
        public const UInt32 __VHASH__ = 3711557842;

        public UInt16 LogicMapID;

        public UInt16 MapType;

        public UInt16 MapCombatType;

        /// <summary>
        /// Kept as UInt32, which can hold every MapPropertyMask flag. A UInt16 would stop at 65535
        /// and drop the flags from ALT_PEACE_WHEN_LEAVE upward.
        /// </summary>
        public UInt32 MapPropertyType;

        public UInt16 ReqLevelMin;

        public UInt16 ReqLevelMax;
        public UInt16 ReqWorldTechnology;
        public UInt16 EnterPlayerMax;
        public UInt16 CreateType;
        /// <summary>
        /// CreateTime is the only float in the row; the other timing fields, such as DeleteTime,
        /// EnterCD and ReliveWaitTime, are UInt32.
        /// </summary>
        public float CreateTime;
        public UInt16 ModifyCountMax;
        public UInt16 ModifyRenewType;
        public UInt32 ModifyRenewTime;
        public UInt16 ScriptID;
        /// <summary>
        /// Five relive location ids per side, numbered 1 to 5. Adding a sixth would need new fields
        /// plus matching __META__ entries.
        /// </summary>
        public UInt32 JusticeReliveLocationID1;
        public UInt32 JusticeReliveLocationID2;
        public UInt32 JusticeReliveLocationID3;
        public UInt32 JusticeReliveLocationID4;
        public UInt32 JusticeReliveLocationID5;
        public UInt32 EvilReliveLocationID1;
        public UInt32 EvilReliveLocationID2;
        public UInt32 EvilReliveLocationID3;
        public UInt32 EvilReliveLocationID4;
        public UInt32 EvilReliveLocationID5;
        public UInt16 DeleteType;
        public UInt32 DeleteTime;
        public UInt32 EnterCD;
        public UInt32 ReliveWaitTime;
        public UInt16 PhasePlayerCount;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "LogicMapID",
        (byte)12, "MapType",
        (byte)12, "MapCombatType",
        (byte)14, "MapPropertyType",
        (byte)12, "ReqLevelMin",
        (byte)12, "ReqLevelMax",
        (byte)12, "ReqWorldTechnology",
        (byte)12, "EnterPlayerMax",
        (byte)12, "CreateType",
        (byte)21, "CreateTime",
        (byte)12, "ModifyCountMax",
        (byte)12, "ModifyRenewType",
        (byte)14, "ModifyRenewTime",
        (byte)12, "ScriptID",
        (byte)14, "JusticeReliveLocationID1",
        (byte)14, "JusticeReliveLocationID2",
        (byte)14, "JusticeReliveLocationID3",
        (byte)14, "JusticeReliveLocationID4",
        (byte)14, "JusticeReliveLocationID5",
        (byte)14, "EvilReliveLocationID1",
        (byte)14, "EvilReliveLocationID2",
        (byte)14, "EvilReliveLocationID3",
        (byte)14, "EvilReliveLocationID4",
        (byte)14, "EvilReliveLocationID5",
        (byte)12, "DeleteType",
        (byte)14, "DeleteTime",
        (byte)14, "EnterCD",
        (byte)14, "ReliveWaitTime",
        (byte)12, "PhasePlayerCount" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }
    // 地图显示表
    // metadata
    public class MapDisplayInfo : Struct {
        public const UInt32 __VHASH__ = 236281446;

        public UInt16 LogicMapID;

        public UInt16 MapDisplayType;

        public string LogicMapName;

        /// <summary>
        /// Map sizes and positions are signed Int16 values, so they can be negative, and
        /// BigMapScale is a float.
        /// </summary>
        public Int16 BigMapWidth;

        public Int16 BigMapHeight;

        public Int16 BigMapPosX;

        public Int16 BigMapPosY;

        public float BigMapScale;
        public Int16 MiniMapWidth;
        public Int16 MiniMapHeight;
        public Int16 MiniMapPosX;
        public Int16 MiniMapPosY;
        public string BGMusic;
        public string LoadingPicture;
        public string WorldMapIconName;
        public Int16 WorldMapIconPosX;
        public Int16 WorldMapIconPosY;
        public bool WorldMapIconForbidden;
        public Int16 CameraYaw;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "LogicMapID",
        (byte)12, "MapDisplayType",
        (byte)31, "LogicMapName",
        (byte)11, "BigMapWidth",
        (byte)11, "BigMapHeight",
        (byte)11, "BigMapPosX",
        (byte)11, "BigMapPosY",
        (byte)21, "BigMapScale",
        (byte)11, "MiniMapWidth",
        (byte)11, "MiniMapHeight",
        (byte)11, "MiniMapPosX",
        (byte)11, "MiniMapPosY",
        (byte)31, "BGMusic",
        (byte)31, "LoadingPicture",
        (byte)31, "WorldMapIconName",
        (byte)11, "WorldMapIconPosX",
        (byte)11, "WorldMapIconPosY",
        (byte)1, "WorldMapIconForbidden",
        (byte)11, "CameraYaw" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }
}
