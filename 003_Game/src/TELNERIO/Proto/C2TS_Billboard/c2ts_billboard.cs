/*
 * Defines the billboard message types with IDs 21450 to 21457, opened by AutoTransferStart and
 * closed by AutoTransferEnd. The six requests between them pick a board by billboard_type, and
 * four of them also by billboard_period_type. They then narrow it by page_index, role_id, val,
 * mg_id or count. Each class exposes its ID, version hash and field metadata through the same
 * three PKit.Message overrides, and each metadata array names the fields in the order they are
 * declared.
 */
namespace TELNERIO.Proto.C2TS_Billboard {
    // 排行榜-自动传输开始
    public class AutoTransferStart : PKit.Message {
        public const ushort __MSGID__ = 21450;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 21450;
        }
        /// <summary>
        /// This hash is identical to the AutoTransferStart hash in the other Proto namespaces even
        /// though the IDs differ, so the hash alone cannot distinguish them.
        /// </summary>
        public const uint __VHASH__ = 2589779283;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请排行榜榜单数据
    public class RequestBillboardDatum : PKit.Message {
        public const ushort __MSGID__ = 21451;
        public ushort billboard_period_type;
        public ushort billboard_type;
        public uint page_index;
        /// <summary>
        /// Three fields give six entries: code 12 for each of the two ushort fields, then code 14
        /// for the uint page_index.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "billboard_period_type", (byte)12, "billboard_type", (byte)14, "page_index"};
        public override ushort messageID() {
            return 21451;
        }
        public const uint __VHASH__ = 3164384453;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请排行榜中的个人排名
    public class RequestBillboardRank : PKit.Message {
        public const ushort __MSGID__ = 21452;
        public ushort billboard_period_type;
        public ushort billboard_type;
        public ulong role_id;
        /// <summary>
        /// role_id is a ulong and is paired with code 16, the code every ulong field in these
        /// messages uses.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "billboard_period_type", (byte)12, "billboard_type", (byte)16, "role_id"};
        public override ushort messageID() {
            return 21452;
        }
        public const uint __VHASH__ = 2232274056;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请排行榜-实力最大值
    public class RequestBillboardCreditMax : PKit.Message {
        public const ushort __MSGID__ = 21453;
        public ushort billboard_type;
        public ulong role_id;
        /// <summary>
        /// Unlike its neighbours this request has no billboard_period_type, so its array holds only
        /// four entries.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "billboard_type", (byte)16, "role_id"};
        public override ushort messageID() {
            return 21453;
        }
        public const uint __VHASH__ = 1023298566;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请排行榜-角色-实力排行榜单
    public class RequestBillboardRoleRankInfo : PKit.Message {
        public const ushort __MSGID__ = 21454;
        public ushort billboard_period_type;
        public ushort billboard_type;
        public ushort val;
        /// <summary>
        /// val is a ushort here, so its code is 12, like the two type fields before it.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "billboard_period_type", (byte)12, "billboard_type", (byte)12, "val"};
        public override ushort messageID() {
            return 21454;
        }
        public const uint __VHASH__ = 3243901518;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请排行榜-帮会-实力排行榜单
    public class RequestBillboardMGRankInfo : PKit.Message {
        public const ushort __MSGID__ = 21455;
        public ushort billboard_period_type;
        public ushort billboard_type;
        public ushort val;
        public ulong mg_id;
        /// <summary>
        /// Adds mg_id to the three fields of the role variant, giving eight entries; mg_id takes
        /// code 16 to match its ulong type.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "billboard_period_type", (byte)12, "billboard_type", (byte)12, "val", (byte)16, "mg_id"};
        public override ushort messageID() {
            return 21455;
        }
        public const uint __VHASH__ = 753514339;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请排行榜-玩法活跃排行-角色上下相邻数据
    public class RequestBillboardActivityRankInfo : PKit.Message {
        public const ushort __MSGID__ = 21456;
        public ushort billboard_type;
        public ushort count;
        public ulong role_id;
        /// <summary>
        /// count is declared between billboard_type and role_id, and the metadata keeps that same
        /// order.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "billboard_type", (byte)12, "count", (byte)16, "role_id"};
        public override ushort messageID() {
            return 21456;
        }
        public const uint __VHASH__ = 2346752968;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 排行榜-自动传输结束
    public class AutoTransferEnd : PKit.Message {
        /// <summary>
        /// Closes the run at 21457, the highest ID in this namespace, and carries no payload
        /// fields.
        /// </summary>
        public const ushort __MSGID__ = 21457;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 21457;
        }
        public const uint __VHASH__ = 2296468483;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }
}
