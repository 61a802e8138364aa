/*
 * Defines the operating-activity messages sent from server to client, IDs 11900 to 11906, between
 * AutoTransferStart and AutoTransferEnd. NotifyInit delivers the full lists of activity instances
 * and player activity instances. NotifyAddActivity adds one activity, and NotifyDelActivity
 * removes one by sequence_id alone. NotifyUpdatePlayerActivityData and ReplyActivityReward each
 * carry a single player activity instance. Each class hands its ID, hash and field table to PKit
 * through the three overrides.
 */
using global::System;
using global::System.Text;
using global::System.Collections;
using global::System.Collections.Generic;
using global::PKit;

namespace TELNERIO.Proto.S2C_OperatingActivities {
    public class AutoTransferStart : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 11900;
        public const uint __VHASH__ = 2589779283U;

        #endregion

        public AutoTransferStart() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 11900;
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
    /// Carries two lists of different element types; both are null until assigned.
    /// </summary>
    public class NotifyInit : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 11901;
        public const uint __VHASH__ = 3948963722U;

        public List<global::TELNERIO.Common.OperatingActivitiesDef.OperatingActivityInst> activities;
        public List<global::TELNERIO.Common.OperatingActivitiesDef.PlayerActivityInst> player_activities;
        #endregion

        public NotifyInit() {}

        #region Properties
        /// <summary>
        /// Two list entries of four items each, ordered activities then player_activities as
        /// declared.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)111,(byte)102,@"activities",typeof(global::TELNERIO.Common.OperatingActivitiesDef.OperatingActivityInst),
            (byte)111,(byte)102,@"player_activities",typeof(global::TELNERIO.Common.OperatingActivitiesDef.PlayerActivityInst),
        };

        public override ushort messageID() {
            return 11901;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyAddActivity : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 11902;
        public const uint __VHASH__ = 3396581376U;

        /// <summary>
        /// One activity instance, the same type as the elements of NotifyInit.activities.
        /// </summary>
        public global::TELNERIO.Common.OperatingActivitiesDef.OperatingActivityInst activity;
        #endregion

        public NotifyAddActivity() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)102,@"activity",typeof(global::TELNERIO.Common.OperatingActivitiesDef.OperatingActivityInst),
        };

        public override ushort messageID() {
            return 11902;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyDelActivity : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 11903;
        public const uint __VHASH__ = 4103307339U;

        /// <summary>
        /// Only a uint key is sent for a removal, not the whole instance.
        /// </summary>
        public uint sequence_id;
        #endregion

        public NotifyDelActivity() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)14, "sequence_id",
        };

        public override ushort messageID() {
            return 11903;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyUpdatePlayerActivityData : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 11904;
        public const uint __VHASH__ = 107873270U;

        /// <summary>
        /// The same type as the elements of NotifyInit.player_activities.
        /// </summary>
        public global::TELNERIO.Common.OperatingActivitiesDef.PlayerActivityInst inst;
        #endregion

        public NotifyUpdatePlayerActivityData() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)102,@"inst",typeof(global::TELNERIO.Common.OperatingActivitiesDef.PlayerActivityInst),
        };

        public override ushort messageID() {
            return 11904;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class ReplyActivityReward : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 11905;
        public const uint __VHASH__ = 2748541311U;

        /// <summary>
        /// The flag and the instance are independent fields; the class does not tie one to the
        /// other.
        /// </summary>
        public bool is_success;
        public global::TELNERIO.Common.OperatingActivitiesDef.PlayerActivityInst activity;
        #endregion

        public ReplyActivityReward() {}

        #region Properties
        /// <summary>
        /// A bool entry of two items followed by a class entry of three: tag, name and typeof.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)1, "is_success",
            (byte)102,@"activity",typeof(global::TELNERIO.Common.OperatingActivitiesDef.PlayerActivityInst),
        };

        public override ushort messageID() {
            return 11905;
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
    /// Same version hash as AutoTransferEnd in the other namespaces, with ID 11906.
    /// </summary>
    public class AutoTransferEnd : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 11906;
        public const uint __VHASH__ = 2296468483U;

        #endregion

        public AutoTransferEnd() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 11906;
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
