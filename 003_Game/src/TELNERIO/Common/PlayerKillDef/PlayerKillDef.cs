/*
 * Holds kill-tracking records and two faction-kill table row types, all built on PKit.Struct.
 * KillerData and BeaterData share one layout, a UInt64 ID plus a UInt16 value: count in the first,
 * score in the second. FactionKillTemplate and FactionKillLootTemplate are flat rows made only of
 * UInt16 fields. Each type exposes its static hash and metadata through versionHash() and
 * metaData().
 */
#region

using System;

#endregion

namespace TELNERIO.Common.PlayerKillDef
{
    //  玩家杀害计数据结构
    //  注：死亡次数仍然使用最近次数限定范围，但保存死亡时间列表时应该用数量保存而非时间，以防重复。
    //  另外之所以没在结构内做一个 Init 成员函数，是因为玩家数据结构内对象是不允许有 Init() 的成员函数的，一旦有就无法通过名字体系加载玩家数据。
    public class KillerData : PKit.Struct
    {
        public const uint __VHASH__ = 1917707248;
        public UInt64 killer; //杀害者身份 ID
        /// <summary>
        /// count is UInt16, so it reaches at most 65535 before an unchecked increment wraps it to
        /// 0.
        /// </summary>
        public UInt16 count; //连续杀害计数
        public static readonly object[] __META__ = new object[] {UINT64, "killer", UINT16, "count"};

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }
    }

    /// <summary>
    /// 被玩家杀害计数据结构
    /// </summary>
    public class BeaterData : PKit.Struct
    {
        public const uint __VHASH__ = 3945635527;
        public UInt64 beater; //杀害者身份 ID
        public UInt16 score; //备用：根据该杀害者的连续杀害计数设定的杀害积分
        /// <summary>
        /// This is the same UINT64-then-UINT16 layout as KillerData's metadata; only the field
        /// names differ.
        /// </summary>
        public static readonly object[] __META__ = new object[] {UINT64, "beater", UINT16, "score"};

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }
    }

    public class FactionKillTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 4083848749;

        /// <summary>
        /// Every field is UInt16, so each ID and the BuffReduceExtra value are limited to 0 to
        /// 65535.
        /// </summary>
        public UInt16 KillType;
        public UInt16 Number;
        public UInt16 AddBuffID;
        public UInt16 AddUpInfoID;
        public UInt16 InterruptInfoID;
        public UInt16 LootID;
        public UInt16 BuffReduceExtra;
        public UInt16 DeadAddBuffInfoID;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "KillType",
                                                       UINT16, "Number",
                                                       UINT16, "AddBuffID",
                                                       UINT16, "AddUpInfoID",
                                                       UINT16, "InterruptInfoID",
                                                       UINT16, "LootID",
                                                       UINT16, "BuffReduceExtra",
                                                       UINT16, "DeadAddBuffInfoID"
                                                   };

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }
    }

    public class FactionKillLootTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 351371204;

        /// <summary>
        /// The six UInt16 values list CrimeValue first. Item loot has only a rate, while money and
        /// exp each have a rate and a value.
        /// </summary>
        public UInt16 CrimeValue;
        public UInt16 LootItemRate;
        public UInt16 LootMoneyRate;
        public UInt16 LootMoneyValue;
        public UInt16 LootExpRate;
        public UInt16 LootExpValue;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "CrimeValue",
                                                       UINT16, "LootItemRate",
                                                       UINT16, "LootMoneyRate",
                                                       UINT16, "LootMoneyValue",
                                                       UINT16, "LootExpRate",
                                                       UINT16, "LootExpValue"
                                                   };

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }
    }
}
