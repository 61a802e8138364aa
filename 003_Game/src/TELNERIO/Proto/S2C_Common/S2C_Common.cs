/*
 * Defines server-to-client messages for mail operation results, per-role fail counts, map faction
 * state, team-member calls, investment plan buy time and an end marker. Each message class derives
 * from PKit.Message and keeps a constant message ID, a version hash, public fields and a static
 * metadata table. The messageID, versionHash and metaData overrides hand those values to the base
 * type. NotifyMapFactionData is a PKit.Struct with no message ID of its own: NotifyMapFactionList
 * carries a list of it and NotifyMapFactionChange carries a single one. FailCountData is likewise
 * sent as a full list by one message and singly by the next. The IDs run consecutively from 30107
 * to 30115.
 */
using global::System;
using global::System.Text;
using global::System.Collections;
using global::System.Collections.Generic;
using global::PKit;

namespace TELNERIO.Proto.S2C_Common {
    public class NotifyPlayerMailOpt : PKit.Message {
        #region Members
        /// <summary>
        /// The value 30107 appears both here and as the literal returned by messageID, so a change
        /// to one must be made in the other or the two will disagree.
        /// </summary>
        public const ushort __MSGID__ = 30107;
        /// <summary>
        /// Returned unchanged by versionHash; each class keeps its own constant.
        /// </summary>
        public const uint __VHASH__ = 681803878U;

        public ushort opt_type;
        public ushort result_code;
        #endregion

        public NotifyPlayerMailOpt() {}

        #region Properties
        /// <summary>
        /// One entry per field, in the same order as the declarations above: a tag byte followed by
        /// the field name. The array is readonly only as a reference, so every instance shares it
        /// and its elements could still be overwritten.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)12, "opt_type",
            (byte)12, "result_code",
        };

        /// <summary>
        /// Returns the literal 30107 rather than __MSGID__; both currently hold the same value.
        /// </summary>
        public override ushort messageID() {
            return 30107;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyRoleFailCountInfo : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 30108;
        public const uint __VHASH__ = 2130722175U;

        /// <summary>
        /// Null after construction because the constructor is empty, so it has to be assigned
        /// before it is filled or iterated.
        /// </summary>
        public List<global::TELNERIO.Common.FailCountDef.FailCountData> fail_count_list;
        #endregion

        public NotifyRoleFailCountInfo() {}

        #region Properties
        /// <summary>
        /// A list field takes two tag bytes before its name and then the element type, so this
        /// entry has four items instead of the two used for plain fields.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)111,(byte)102,@"fail_count_list",typeof(global::TELNERIO.Common.FailCountDef.FailCountData),
        };

        public override ushort messageID() {
            return 30108;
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
    /// Carries one FailCountData, where NotifyRoleFailCountInfo carries a whole list of the same
    /// type.
    /// </summary>
    public class NotifyRoleFailCountChange : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 30109;
        public const uint __VHASH__ = 1734868141U;

        /// <summary>
        /// A class reference that stays null until assigned.
        /// </summary>
        public global::TELNERIO.Common.FailCountDef.FailCountData fail_count_changed;
        #endregion

        public NotifyRoleFailCountChange() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)102,@"fail_count_changed",typeof(global::TELNERIO.Common.FailCountDef.FailCountData),
        };

        public override ushort messageID() {
            return 30109;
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
    /// Derives from PKit.Struct rather than PKit.Message, so it defines no message ID and travels
    /// only inside the two map faction messages that follow.
    /// </summary>
    public class NotifyMapFactionData : PKit.Struct {
        #region Members
        public const uint __VHASH__ = 1476402062U;

        public ushort map_id;
        public short faction;
        public uint protect_time;
        #endregion

        public NotifyMapFactionData() {}

        #region Properties
        /// <summary>
        /// Entries follow the declaration order map_id, faction, protect_time. Reordering the
        /// fields without reordering these entries leaves the table describing the wrong fields.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)12,@"map_id",
            (byte)11,@"faction",
            (byte)14,@"protect_time",
        };

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyMapFactionList : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 30110;
        public const uint __VHASH__ = 729290200U;

        /// <summary>
        /// Null until assigned; each element is a NotifyMapFactionData.
        /// </summary>
        public List<NotifyMapFactionData> map_faction_list;
        #endregion

        public NotifyMapFactionList() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)111,(byte)102,@"map_faction_list",typeof(NotifyMapFactionData),
        };

        public override ushort messageID() {
            return 30110;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyMapFactionChange : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 30111;
        public const uint __VHASH__ = 1472197904U;

        /// <summary>
        /// Single-entry counterpart of map_faction_list, holding one NotifyMapFactionData.
        /// </summary>
        public NotifyMapFactionData map_faction;
        #endregion

        public NotifyMapFactionChange() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)102,@"map_faction",typeof(NotifyMapFactionData),
        };

        public override ushort messageID() {
            return 30111;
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
    /// A reply that carries only a result code, sent under ID 30112.
    /// </summary>
    public class ReplyCallTeamMember : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 30112;
        public const uint __VHASH__ = 3393802118U;

        public ushort result_code;
        #endregion

        public ReplyCallTeamMember() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)12, "result_code",
        };

        public override ushort messageID() {
            return 30112;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public partial class ReplyAnswerCallTeamMember : PKit.Message {
        #region Members
        /// <summary>
        /// Unlike the other messages here, this class is declared partial, so its members can be
        /// split across more than one declaration.
        /// </summary>
        public const ushort __MSGID__ = 30113;
        public const uint __VHASH__ = 4127607994U;

        /// <summary>
        /// A 64-bit role ID, the widest scalar field in this file.
        /// </summary>
        public ulong host_role_id;
        public ushort result_code;
        #endregion

        public ReplyAnswerCallTeamMember() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)16, "host_role_id",
            (byte)12, "result_code",
        };

        public override ushort messageID() {
            return 30113;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyInvestPlanBuyTime : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 30114;
        public const uint __VHASH__ = 1514372532U;

        /// <summary>
        /// 0 after construction until the sender sets it.
        /// </summary>
        public uint buy_time;
        #endregion

        public NotifyInvestPlanBuyTime() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)14, "buy_time",
        };

        public override ushort messageID() {
            return 30114;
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
    /// Carries no fields and takes the last ID in this file, 30115.
    /// </summary>
    public class AutoTransferEnd : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 30115;
        public const uint __VHASH__ = 2296468483U;

        #endregion

        public AutoTransferEnd() {}

        #region Properties
        /// <summary>
        /// An empty table, so metaData returns a zero-length array for this message.
        /// </summary>
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 30115;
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
