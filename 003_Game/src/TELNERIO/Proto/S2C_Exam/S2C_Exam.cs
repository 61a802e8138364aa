/*
 * Defines the exam messages sent from server to client, with IDs 3950 to 3955. AutoTransferStart
 * takes the first ID and AutoTransferEnd the last. Between them sit the current exam state and the
 * replies to starting an exam, committing an answer and requesting the last exam's ranking. Each
 * class exposes its constant ID, version hash and static field table through messageID,
 * versionHash and metaData.
 */
using global::System;
using global::System.Text;
using global::System.Collections;
using global::System.Collections.Generic;
using global::PKit;

namespace TELNERIO.Proto.S2C_Exam {
    /// <summary>
    /// Has no fields, and its version hash equals that of every other AutoTransferStart in these
    /// namespaces, so only the message ID tells them apart.
    /// </summary>
    public class AutoTransferStart : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3950;
        public const uint __VHASH__ = 2589779283U;

        #endregion

        public AutoTransferStart() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 3950;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyCurExamData : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3951;
        public const uint __VHASH__ = 1845559045U;

        /// <summary>
        /// The counters are independent fields; the class enforces no relation between
        /// answer_right_count and answer_count.
        /// </summary>
        public ushort cur_question_id;
        public ushort answer_count;
        public ushort answer_right_count;
        public uint total_exp;
        public uint total_money;
        #endregion

        public NotifyCurExamData() {}

        #region Properties
        /// <summary>
        /// Five entries in declaration order, each a tag byte followed by the field name; the two
        /// totals share one tag and the three ushort counters share another.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)12, "cur_question_id",
            (byte)12, "answer_count",
            (byte)12, "answer_right_count",
            (byte)14, "total_exp",
            (byte)14, "total_money",
        };

        public override ushort messageID() {
            return 3951;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class ReplyStartExam : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3952;
        public const uint __VHASH__ = 910287255U;

        public ushort next_question_id;
        public ushort result;
        #endregion

        public ReplyStartExam() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)12, "next_question_id",
            (byte)12, "result",
        };

        public override ushort messageID() {
            return 3952;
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
    /// Returns the updated totals together with the next question ID, so the client gets both in
    /// one reply.
    /// </summary>
    public class ReplyCommitAnswer : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3953;
        public const uint __VHASH__ = 2883518099U;

        /// <summary>
        /// false after construction until set.
        /// </summary>
        public bool is_success;
        public ushort next_question_id;
        public uint total_exp;
        public uint total_money;
        #endregion

        public ReplyCommitAnswer() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)1, "is_success",
            (byte)12, "next_question_id",
            (byte)14, "total_exp",
            (byte)14, "total_money",
        };

        public override ushort messageID() {
            return 3953;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class ReplyLastExamData : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3954;
        public const uint __VHASH__ = 1627989686U;

        /// <summary>
        /// Null until assigned; its element type is given by the typeof entry in the table below.
        /// </summary>
        public List<global::TELNERIO.Common.ExamDef.ExamRankRoleInfo> roles;
        public ushort my_rank;
        public uint last_exam_time;
        #endregion

        public ReplyLastExamData() {}

        #region Properties
        /// <summary>
        /// The list entry takes four items (two tag bytes, the name and the element type) and each
        /// scalar entry takes two, eight items in all.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)111,(byte)102,@"roles",typeof(global::TELNERIO.Common.ExamDef.ExamRankRoleInfo),
            (byte)12, "my_rank",
            (byte)14, "last_exam_time",
        };

        public override ushort messageID() {
            return 3954;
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
    /// Same version hash as AutoTransferEnd in S2C_Common, but with ID 3955 instead of 30115.
    /// </summary>
    public class AutoTransferEnd : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 3955;
        public const uint __VHASH__ = 2296468483U;

        #endregion

        public AutoTransferEnd() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 3955;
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
