/*
 * Holds per-map faction occupation state and the static per-map faction table row. Both are PKit
 * Structs with fixed version hashes and field lists kept in declaration order.
 */
using System;
using PKit;

namespace TELNERIO.Common.MapFactionDef {
    // 地图阵营数据
    // metadata
    public class MapFactionData : Struct {
        public const UInt32 __VHASH__ = 527823509;

        /// <summary>
        /// Same UInt16 width as MapFactionTemplate.MapID.
        /// </summary>
        public UInt16 map_id;

        public Int16 faction; // MapFactionDef.MFT_xxx

        public UInt32 occupy_time; // TimeUtility.GetServerMilliseconds()
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "map_id",
        (byte)11, "faction",
        (byte)14, "occupy_time" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MapFactionTemplate : Struct {
        public const UInt32 __VHASH__ = 852728346;

        /// <summary>
        /// The three flag ids, the credit, exp and money values, and the location are all UInt16,
        /// so none of them can be negative.
        /// </summary>
        public UInt16 MapID;
        public UInt16 CommonFlagID;
        public UInt16 JusticeFlagID;
        public UInt16 EvilFlagID;
        public UInt16 CreditBase;
        public UInt16 ExpAdd;
        public UInt16 MoneyAdd;
        public UInt16 LocationX;
        public UInt16 LocationY;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "MapID",
        (byte)12, "CommonFlagID",
        (byte)12, "JusticeFlagID",
        (byte)12, "EvilFlagID",
        (byte)12, "CreditBase",
        (byte)12, "ExpAdd",
        (byte)12, "MoneyAdd",
        (byte)12, "LocationX",
        (byte)12, "LocationY" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }
}
