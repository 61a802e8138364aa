/*
 * Defines the research message types at IDs 2050 to 2055, bracketed by AutoTransferStart and
 * AutoTransferEnd. Between them, two requests carry no fields and two carry one ushort each:
 * branch and tech_id. Each class returns its ID, version hash and field metadata through the
 * PKit.Message overrides.
 */
namespace TELNERIO.Proto.C2WS_WorldTech {
    // 研究-自动传输开始
    public class AutoTransferStart : PKit.Message {
        public const ushort __MSGID__ = 2050;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2050;
        }
        /// <summary>
        /// Same hash as the AutoTransferStart in every other namespace shown; ID 2050 is what sets
        /// it apart.
        /// </summary>
        public const uint __VHASH__ = 2589779283;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 请求最近一条文档
    public class RequestWTechLastest : PKit.Message {
        public const ushort __MSGID__ = 2051;
        /// <summary>
        /// Declares no payload fields, so the array is empty and ID 2051 identifies the request.
        /// </summary>
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2051;
        }
        public const uint __VHASH__ = 3656408077;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 请求科技分支打开
    public class RequestWTechBranch : PKit.Message {
        public const ushort __MSGID__ = 2052;
        public ushort branch;
        /// <summary>
        /// branch is a ushort with code 12, giving a two-entry array.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "branch"};
        public override ushort messageID() {
            return 2052;
        }
        public const uint __VHASH__ = 1059356033;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 请求科技档案
    public class RequestWTechArchive : PKit.Message {
        public const ushort __MSGID__ = 2053;
        public ushort tech_id;
        /// <summary>
        /// Same shape as RequestWTechBranch, one ushort under code 12, but with ID 2053 and a
        /// different hash.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "tech_id"};
        public override ushort messageID() {
            return 2053;
        }
        public const uint __VHASH__ = 4050594894;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 研究-开始研究
    public class RequestDeveloppingWTech : PKit.Message {
        public const ushort __MSGID__ = 2054;
        /// <summary>
        /// Like RequestWTechLastest, this request declares no fields; ID 2054 distinguishes it.
        /// </summary>
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2054;
        }
        public const uint __VHASH__ = 1282559028;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 研究-自动传输结束
    public class AutoTransferEnd : PKit.Message {
        public const ushort __MSGID__ = 2055;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2055;
        }
        /// <summary>
        /// Shares its hash with every other AutoTransferEnd shown; ID 2055 ends this namespace's
        /// run.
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
