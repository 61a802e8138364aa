/*
 * Defines buff messages sent from server to client, IDs 7250 to 7253, between AutoTransferStart
 * and AutoTransferEnd, with BuffOPResult as a set of int codes. NotifyBuffAddResult carries a
 * single int result. NotifyBuffModifier carries an aoi_id and a list of BuffModifier entries.
 * BuffModifier is a PKit.Struct with no message ID; it pairs an int op with a BuffInst and travels
 * only inside NotifyBuffModifier.
 */
using global::System;
using global::System.Text;
using global::System.Collections;
using global::System.Collections.Generic;
using global::PKit;

namespace TELNERIO.Proto.SS2C_Buff {
    /// <summary>
    /// Codes start at INVALID = 0 and end at SUCCESS = 4, so here success is the highest value
    /// rather than the lowest.
    /// </summary>
    public class BuffOPResult {
        public const int INVALID = 0;
        public const int REPEL = 1;
        public const int FULL = 2;
        public const int BAD = 3;
        public const int SUCCESS = 4;
    }


    public class AutoTransferStart : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 7250;
        public const uint __VHASH__ = 2589779283U;

        #endregion

        public AutoTransferStart() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 7250;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class BuffModifier : PKit.Struct {
        #region Members
        public const uint __VHASH__ = 614032517U;

        /// <summary>
        /// Plain int, 0 after construction.
        /// </summary>
        public int op;
        public global::TELNERIO.Common.BuffInstDef.BuffInst buff;
        #endregion

        public BuffModifier() {}

        #region Properties
        /// <summary>
        /// Field order is op then buff; the class entry ends with typeof for BuffInst.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)101,@"op",
            (byte)102,@"buff",typeof(global::TELNERIO.Common.BuffInstDef.BuffInst),
        };

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyBuffAddResult : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 7251;
        public const uint __VHASH__ = 2148091161U;

        public int result;
        #endregion

        public NotifyBuffAddResult() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {
            (byte)101, "result",
        };

        public override ushort messageID() {
            return 7251;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class NotifyBuffModifier : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 7252;
        public const uint __VHASH__ = 332348809U;

        public ulong aoi_id;
        /// <summary>
        /// Null until assigned; each element holds its own op and buff.
        /// </summary>
        public List<BuffModifier> buff_array;
        #endregion

        public NotifyBuffModifier() {}

        #region Properties
        /// <summary>
        /// aoi_id takes two items and the list of BuffModifier takes four.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
            (byte)16, "aoi_id",
            (byte)111,(byte)102,@"buff_array",typeof(BuffModifier),
        };

        public override ushort messageID() {
            return 7252;
        }

        public override uint versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
        #endregion
    }


    public class AutoTransferEnd : PKit.Message {
        #region Members
        public const ushort __MSGID__ = 7253;
        public const uint __VHASH__ = 2296468483U;

        #endregion

        public AutoTransferEnd() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 7253;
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
