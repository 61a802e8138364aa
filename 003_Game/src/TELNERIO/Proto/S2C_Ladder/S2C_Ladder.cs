/*
 * Defines the ladder messages sent from server to client under IDs 3650 to 3657, opening with
 * AutoTransferStart and closing with AutoTransferEnd. LadderBattleResult supplies a set of int
 * codes. The messages carry matched targets with a cooldown time, the ladder kings with a version
 * code, battle reports, a battle reply result, the current array index and the outcome of a ladder
 * fight. LadderInstForClient is shared by ReplyMatchLadderTarget and ReplyLadderKings. Each
 * message returns its fixed ID, version hash and static field table through the three overrides.
 */
using global::System;
using global::System.Text;
using global::System.Collections;
using global::System.Collections.Generic;
using global::PKit;

namespace TELNERIO.Proto.S2C_Ladder {
    /// <summary>
    /// Plain int constants rather than an enum, so any int can be stored where one is expected and
    /// the compiler checks no range. Values run from INVALID at 0 to LIMIT_IN_JAIL at 8 with no
    /// gaps.
    /// </summary>
    public class LadderBattleResult {
        public const int INVALID = 0;
        public const int LIMIT_LEVEL = 1;
        public const int LIMIT_COUNT = 2;
        public const int LIMIT_SCENE = 3;
        public const int LIMIT_STATUS = 4;
        public const int LIMIT_CD = 5;
        public const int LIMIT_REPEAT = 6;
        public const int LIMIT_TARGET_BATTLEING = 7;
        public const int LIMIT_IN_JAIL = 8;
    }


    public class AutoTransferStart : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3650;
        public const uint __VHASH__ = 2589779283U;

        #endregion

        public AutoTransferStart() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 3650;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class ReplyMatchLadderTarget : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3651;
        public const uint __VHASH__ = 4004188310U;

        /// <summary>
        /// A list of ushort values; in the table it needs no element type after its name, unlike
        /// the list of insts.
        /// </summary>
        public List<ushort> npc_array_idxs;
        public List<global::TELNERIO.Common.LadderInst.LadderInstForClient> insts;
        /// <summary>
        /// A signed short, so a negative index can be carried; it is 0 after construction.
        /// </summary>
        public short array_idx;
        public uint cd_over_time;
        #endregion

        public ReplyMatchLadderTarget() {}

        #region Properties
        /// <summary>
        /// The npc_array_idxs entry has three items because its elements are a built-in type. insts
        /// has four because it ends with typeof for the element class.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)111,(byte)12,@"npc_array_idxs",
            (byte)111,(byte)102,@"insts",typeof(global::TELNERIO.Common.LadderInst.LadderInstForClient),
            (byte)11, "array_idx",
            (byte)14, "cd_over_time",
        };

        public override ushort messageID() {
            return 3651;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class ReplyLadderKings : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3652;
        public const uint __VHASH__ = 1927450088U;

        public List<global::TELNERIO.Common.LadderInst.LadderInstForClient> insts;
        /// <summary>
        /// Sent alongside the kings list; 0 after construction.
        /// </summary>
        public uint version_code;
        #endregion

        public ReplyLadderKings() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)111,(byte)102,@"insts",typeof(global::TELNERIO.Common.LadderInst.LadderInstForClient),
            (byte)14, "version_code",
        };

        public override ushort messageID() {
            return 3652;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class ReplyLadderReport : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3653;
        public const uint __VHASH__ = 581223144U;

        /// <summary>
        /// Null until assigned; each element is a LadderReport.
        /// </summary>
        public List<global::TELNERIO.Common.LadderInst.LadderReport> reports;
        #endregion

        public ReplyLadderReport() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)111,(byte)102,@"reports",typeof(global::TELNERIO.Common.LadderInst.LadderReport),
        };

        public override ushort messageID() {
            return 3653;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class ReplyLadderBattle : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3654;
        public const uint __VHASH__ = 4006064150U;

        /// <summary>
        /// 0 after construction until the sender sets it.
        /// </summary>
        public ushort result;
        #endregion

        public ReplyLadderBattle() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)12, "result",
        };

        public override ushort messageID() {
            return 3654;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyLadderLevel : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3655;
        public const uint __VHASH__ = 3561405338U;

        /// <summary>
        /// Same signed short type as ReplyMatchLadderTarget.array_idx.
        /// </summary>
        public short array_idx;
        #endregion

        public NotifyLadderLevel() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)11, "array_idx",
        };

        public override ushort messageID() {
            return 3655;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyLadderResult : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3656;
        public const uint __VHASH__ = 3382496416U;

        /// <summary>
        /// Pairs the outcome with a uint time; the two default to false and 0.
        /// </summary>
        public bool is_success;
        public uint leave_scene_time;
        #endregion

        public NotifyLadderResult() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)1, "is_success",
            (byte)14, "leave_scene_time",
        };

        public override ushort messageID() {
            return 3656;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    /// <summary>
    /// The last ID of this namespace, 3657, one above NotifyLadderResult.
    /// </summary>
    public class AutoTransferEnd : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3657;
        public const uint __VHASH__ = 2296468483U;

        #endregion

        public AutoTransferEnd() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 3657;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


}
