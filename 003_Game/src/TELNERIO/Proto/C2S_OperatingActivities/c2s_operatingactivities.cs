/*
 * Defines the operating-activities message types. AutoTransferStart at 2200 and AutoTransferEnd at
 * 2202 bracket RequestActivityReward at 2201, the only one that carries fields. Each class returns
 * its ID, version hash and field metadata through the same three PKit.Message overrides.
 */
namespace TELNERIO.Proto.C2S_OperatingActivities {
    // 运营活动-自动传输开始
    public class AutoTransferStart : PKit.Message {
        public const ushort __MSGID__ = 2200;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2200;
        }
        public const uint __VHASH__ = 2589779283;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请领取运营活动奖励
    public class RequestActivityReward : PKit.Message {
        public const ushort __MSGID__ = 2201;
        public uint sequence_id;
        public ushort con_param_index;
        /// <summary>
        /// Two fields give four entries in declaration order: code 14 with the uint sequence_id,
        /// then code 12 with the ushort con_param_index.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)14, "sequence_id", (byte)12, "con_param_index"};
        public override ushort messageID() {
            return 2201;
        }
        public const uint __VHASH__ = 2362483690;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 运营活动-自动传输结束
    public class AutoTransferEnd : PKit.Message {
        public const ushort __MSGID__ = 2202;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2202;
        }
        /// <summary>
        /// Every AutoTransferEnd in the Proto namespaces here shares this hash despite having a
        /// different ID, so only the ID tells them apart.
        /// </summary>
        public const uint __VHASH__ = 2296468483;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }
}
