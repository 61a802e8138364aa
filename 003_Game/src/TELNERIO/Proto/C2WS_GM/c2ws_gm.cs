/*
 * Defines the GM message types with IDs 21325 to 21327. RequestGMBan carries all of its ban
 * parameters in one message and sits between AutoTransferStart and AutoTransferEnd.
 */
namespace TELNERIO.Proto.C2WS_GM {
    // GM-自动传输开始
    public class AutoTransferStart : PKit.Message {
        public const ushort __MSGID__ = 21325;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 21325;
        }
        public const uint __VHASH__ = 2589779283;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 请求gm封禁/解禁
    public class RequestGMBan : PKit.Message {
        public const ushort __MSGID__ = 21326;
        public bool is_ban;
        public ushort opt_type;
        /// <summary>
        /// target_str is a string declared alongside the numeric target_role_id, and the metadata
        /// lists both whatever opt_type holds.
        /// </summary>
        public string target_str;
        public ulong target_role_id;
        /// <summary>
        /// ban_minutes is a uint, so the longest duration it can carry is 4294967295 minutes.
        /// </summary>
        public uint ban_minutes;
        /// <summary>
        /// Five fields of five different types give ten entries: bool with code 1, ushort with 12,
        /// string with 31, ulong with 16 and uint with 14, each followed by its field name.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)1, "is_ban", (byte)12, "opt_type", (byte)31, "target_str", (byte)16, "target_role_id", (byte)14, "ban_minutes"};
        public override ushort messageID() {
            return 21326;
        }
        public const uint __VHASH__ = 3833421797;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // GM命令-自动传输结束
    public class AutoTransferEnd : PKit.Message {
        public const ushort __MSGID__ = 21327;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 21327;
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
