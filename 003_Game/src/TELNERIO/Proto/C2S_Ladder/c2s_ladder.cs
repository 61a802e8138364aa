/*
 * Defines three PKit.Message types for the ladder feature. Each carries a constant message ID, a
 * version hash and a static metadata array that lists its payload fields by name. The IDs run
 * 3606, 3607, 3608 in declaration order.
 */
namespace TELNERIO.Proto.C2S_Ladder {
    // 天梯-请求天梯战
    public class RequestLadderBattle : PKit.Message {
        public const ushort __MSGID__ = 3606;
        public ushort array_idx;
        /// <summary>
        /// Each payload field gets one code byte followed by its name, so the single ushort
        /// array_idx gives a two-entry array.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "array_idx"};
        public override ushort messageID() {
            // Returns a literal rather than __MSGID__, so the constant and this value must be
            // changed together.
            return 3606;
        }
        public const uint __VHASH__ = 4050627183;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 天梯-请求购买天梯战次数
    public class RequestBuyLadderBattleCount : PKit.Message {
        public const ushort __MSGID__ = 3607;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 3607;
        }
        public const uint __VHASH__ = 3167541924;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    /// <summary>
    /// Closes this namespace's ID run at 3608 and declares no fields, so its metadata array is
    /// empty.
    /// </summary>
    public class AutoTransfer2SSEnd : PKit.Message {
        public const ushort __MSGID__ = 3608;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 3608;
        }
        public const uint __VHASH__ = 289865832;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }
}
