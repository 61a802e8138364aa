/*
 * Defines the starting value for map job aliases and a table row holding one job map type with six
 * map ids. The row is a PKit Struct with a fixed version hash and field list.
 */
using System;
using PKit;

namespace TELNERIO.Common.MapJobDef {
    public class _ {
        /// <summary>
        /// Alias numbering starts at 10001, so values below that lie outside the alias range.
        /// </summary>
        public const UInt16 MAP_JOB_ALIAS_BEGIN = 10001;
    }
    // metadata
    public class MapJobTemplate : Struct {
        public const UInt32 __VHASH__ = 2917085894;

        public UInt16 JobMapType;
        public UInt16 JobMapID1;
        public UInt16 JobMapID2;
        public UInt16 JobMapID3;
        public UInt16 JobMapID4;
        public UInt16 JobMapID5;
        public UInt16 JobMapID6;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "JobMapType",
        (byte)12, "JobMapID1",
        (byte)12, "JobMapID2",
        (byte)12, "JobMapID3",
        (byte)12, "JobMapID4",
        (byte)12, "JobMapID5",
        (byte)12, "JobMapID6" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }
}
