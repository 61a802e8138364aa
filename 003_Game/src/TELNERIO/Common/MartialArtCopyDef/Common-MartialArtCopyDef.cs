/*
 * Defines the kinds of martial art copy and the table row that sets one copy's target, level
 * requirements and costs. The row is a PKit Struct with a fixed version hash and field list.
 */
using System;
using PKit;

namespace TELNERIO.Common.MartialArtCopyDef {
    /// <summary>
    /// COUNT is 4, one past SKILL, so the valid kinds run from 1 to 3, with 0 as INVALID.
    /// </summary>
    public class MartialArtCopyType {
        public const int INVALID = 0;
        public const int MAGIC = 1;
        public const int SPELL = 2;
        public const int SKILL = 3;
        public const int COUNT = 4;
    }

    // metadata
    public class MartialArtCopyTemplate : Struct {
        public const UInt32 __VHASH__ = 4051990232;

        public UInt16 CopyType;
        public UInt16 CopyTargetID;
        public UInt16 CopyTargetLevel;
        public UInt16 RequireLevel;
        public Int32 CopyRequiredEFMax;
        public Int32 CopyRequiredEF;
        public Int32 CopyRequiredMoney;
        /// <summary>
        /// Up to two consumed items, each an item id paired with a UInt16 count.
        /// </summary>
        public UInt32 CopyConsumeItem1;
        public UInt16 CopyConsumeCount1;
        public UInt32 CopyConsumeItem2;
        public UInt16 CopyConsumeCount2;
        public UInt32 CopyItemID;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "CopyType",
        (byte)12, "CopyTargetID",
        (byte)12, "CopyTargetLevel",
        (byte)12, "RequireLevel",
        (byte)13, "CopyRequiredEFMax",
        (byte)13, "CopyRequiredEF",
        (byte)13, "CopyRequiredMoney",
        (byte)14, "CopyConsumeItem1",
        (byte)12, "CopyConsumeCount1",
        (byte)14, "CopyConsumeItem2",
        (byte)12, "CopyConsumeCount2",
        (byte)14, "CopyItemID" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }
}
