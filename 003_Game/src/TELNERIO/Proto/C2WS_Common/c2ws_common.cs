/*
 * Defines four common message types with IDs 2100 to 2103. AutoTransferStart and AutoTransferEnd
 * sit at the ends, with a dress-visibility notice and a team-instance entry request between them.
 * Each class exposes its ID, version hash and field metadata through the PKit.Message overrides.
 */
namespace TELNERIO.Proto.C2WS_Common {
    // 公共-自动传输开始
    public class AutoTransferStart : PKit.Message {
        public const ushort __MSGID__ = 2100;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2100;
        }
        /// <summary>
        /// Same hash as the AutoTransferStart in every other namespace shown; only the ID 2100
        /// differs.
        /// </summary>
        public const uint __VHASH__ = 2589779283;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // (玩家)申请是否显示装备造型
    public class NotifyDressVisible : PKit.Message {
        public const ushort __MSGID__ = 2101;
        public bool is_visible;
        /// <summary>
        /// A bool field paired with code 1, the code every bool field in these messages uses.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)1, "is_visible"};
        public override ushort messageID() {
            return 2101;
        }
        public const uint __VHASH__ = 1173391977;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 副本-普通副本切换请求(进入队伍副本)
    public class RequestEnterTeamInstNormal : PKit.Message {
        public const ushort __MSGID__ = 2102;
        public ushort map_id;
        /// <summary>
        /// map_id is a ushort (code 12), so it can carry values from 0 through 65535.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "map_id"};
        public override ushort messageID() {
            return 2102;
        }
        public const uint __VHASH__ = 3574453541;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 公共-自动传输结束
    public class AutoTransferEnd : PKit.Message {
        /// <summary>
        /// Closes this namespace at 2103, directly after RequestEnterTeamInstNormal at 2102.
        /// </summary>
        public const ushort __MSGID__ = 2103;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2103;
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
