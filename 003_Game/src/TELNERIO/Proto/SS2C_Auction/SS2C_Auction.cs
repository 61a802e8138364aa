/*
 * Defines only the AutoTransferStart and AutoTransferEnd messages for the auction namespace, with
 * IDs 21625 and 21626. Neither carries fields, so each metaData returns an empty array.
 */
using global::System;
using global::System.Text;
using global::System.Collections;
using global::System.Collections.Generic;
using global::PKit;

namespace TELNERIO.Proto.SS2C_Auction {
    public class AutoTransferStart : PKit.Message {
        #region Members
        /// <summary>
        /// The two IDs are adjacent, and the version hashes match the same-named classes in the
        /// other namespaces, so only the ID separates them.
        /// </summary>
        public const ushort __MSGID__ = 21625;
        public const uint __VHASH__ = 2589779283U;

        #endregion

        public AutoTransferStart() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 21625;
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
        public const ushort __MSGID__ = 21626;
        public const uint __VHASH__ = 2296468483U;

        #endregion

        public AutoTransferEnd() {}

        #region Properties
        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID() {
            return 21626;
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
